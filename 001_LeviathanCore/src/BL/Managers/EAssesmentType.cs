/*
 * Assessment kinds numbered from two, so the default value zero matches no member.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EAssesmentType
    {
        Spelling = 2,
        Grammar = 3,
        Comprehension = 4
    }
}
