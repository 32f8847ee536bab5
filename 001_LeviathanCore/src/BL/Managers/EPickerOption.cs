/*
 * Picker choices with None as zero; UK is 1 here but 2 in ELocale, so the two enums do not share
 * numbers.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EPickerOption
    {
        None = 0,
        UK = 1,
        US = 2,
        CLIENT = 3,
        NY = 4,
        DALVIREN = 5,
        GermanyUK = 6,
        Germany = 7,
        India = 8
    }
}
