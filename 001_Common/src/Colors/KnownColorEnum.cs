/*
 * Numbers each source a color can come from, with All at zero; the None and RGB values serve the
 * RGB builder only.
 */
namespace Common.Colors
{
    public enum KnownColorEnum
    {
        All = 0,
        None = 1, // RGB builder only
        RGB = 2, // RGB builder only
        FS = 3,
        Humbrol = 4,
        Revell = 5,
        RAL = 6,
        Tamiya = 7,
        RLM = 8,
        Vallejo = 9,
        Testors = 10,
        ANA = 11,
        Citadel = 12,
        BS = 13,
        Reaper = 14,
        Gunze = 15,
        P3 = 16,
    }
}
