/*
 * Locale codes with None as zero and the regions numbered one to eight.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum ELocale
    {
        None = 0,
        US = 1,
        UK = 2,
        NY = 3,
        DALVIREN = 4,
        AUS = 5,
        NZ = 6,
        DE = 7,
        IN = 8
    }
}
