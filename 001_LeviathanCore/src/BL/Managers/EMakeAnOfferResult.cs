/*
 * Offer outcome where Success is zero, the default value, and Failed is one.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EMakeAnOfferResult
    {
        Success,
        Failed
    }
}
