/*
 * Three forgotten-password outcomes numbered implicitly from zero: Success, WrongEmail, then
 * Other.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EForgetPasswordAnswer
    {
        Success,
        WrongEmail,
        Other
    }
}
