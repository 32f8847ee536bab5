/*
 * Two invalid kinds numbered implicitly: Unanswered zero, InvalidMinLength one.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum USInvalidType
    {
        Unanswered,
        InvalidMinLength
    }
}
