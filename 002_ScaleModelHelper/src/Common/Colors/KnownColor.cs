/*
 * Defines the fixed catalogue of paint brands and color standards that the color table can show,
 * with the layout IDs of each brand's column header and sort indicator. KnownColors builds one
 * shared KnownColorsList in its static constructor on first use, and every caller gets that same
 * instance. Changing IsVisible on an entry, as ApplyApplicationState does, is therefore seen by
 * all code reading the list. FindByEnum looks entries up by their ColorType.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Common.Colors;


namespace ScaleModelHelper.Common.Colors
{
    public class KnownColorsList : List<KnownColor>
    {
        /// <summary>
        /// Linear scan returning the first entry whose ColorType matches, or null when none does;
        /// with the fifteen entries built below there is at most one match per value.
        /// </summary>
        public KnownColor FindByEnum(KnownColorEnum knownColorEnum)
        {
            return this.FirstOrDefault(knownColor => knownColor.ColorType == knownColorEnum);
        }
    }

    /// <summary>
    /// One column of the color table: its display name, whether it is shown, which enum it sorts by
    /// and identifies, and the resource IDs of its header views.
    /// </summary>
    public class KnownColor
    {
        public string ColorName { get; set; }
        public bool IsVisible { get; set; }
        public int ColorHeaderID { get; set; }
        /// <summary>
        /// SortByColor and ColorType are set to the same value in every entry built in KnownColors.
        /// </summary>
        public KnownColorEnum SortByColor { get; set; }
        public KnownColorEnum ColorType { get; set; }
        public int ColorColumnHeaderViewID { get; set; }
        public int ColorColumnHeaderSortViewID { get; set; }

        public KnownColor(string colorName, bool isVisible, int colorHeaderID, KnownColorEnum sortByColor, KnownColorEnum colorType, int colorColumnHeaderViewID, int colorColumnHeaderSortViewID)
        {
            this.ColorName = colorName;
            this.IsVisible = isVisible;
            this.ColorHeaderID = colorHeaderID;
            this.SortByColor = sortByColor;
            this.ColorType = colorType;
            this.ColorColumnHeaderViewID = colorColumnHeaderViewID;
            this.ColorColumnHeaderSortViewID = colorColumnHeaderSortViewID;
        }
    }

    public static class KnownColors
    {
        static KnownColorsList colors;

        static KnownColors()
        {
            colors = new KnownColorsList();

            // List order here is the order InitializeApplicationState uses when it adds the
            // default visibility flags. Every entry starts visible, and ColorHeaderID repeats
            // ColorColumnHeaderViewID.
            colors.AddRange(new KnownColor[]
                {
                    new KnownColor("RGB", true, Resource.Id.RGBCodeColumn, KnownColorEnum.RGB, KnownColorEnum.RGB, Resource.Id.RGBCodeColumn, Resource.Id.RGBCodeColumnSort),
                    new KnownColor("FS", true, Resource.Id.FSCodeColumn, KnownColorEnum.FS, KnownColorEnum.FS, Resource.Id.FSCodeColumn, Resource.Id.FSCodeColumnSort),
                    new KnownColor("RAL", true, Resource.Id.RALCodeColumn, KnownColorEnum.RAL, KnownColorEnum.RAL, Resource.Id.RALCodeColumn, Resource.Id.RALCodeColumnSort),
                    new KnownColor("Humbrol", true, Resource.Id.HumbrolCodeColumn, KnownColorEnum.Humbrol, KnownColorEnum.Humbrol, Resource.Id.HumbrolCodeColumn, Resource.Id.HumbrolCodeColumnSort),
                    new KnownColor("Revell", true, Resource.Id.RevellCodeColumn, KnownColorEnum.Revell, KnownColorEnum.Revell, Resource.Id.RevellCodeColumn, Resource.Id.RevellCodeColumnSort),
                    new KnownColor("Tamiya", true, Resource.Id.TamiyaCodeColumn, KnownColorEnum.Tamiya, KnownColorEnum.Tamiya, Resource.Id.TamiyaCodeColumn, Resource.Id.TamiyaCodeColumnSort),
                    new KnownColor("RLM", true, Resource.Id.RLMCodeColumn, KnownColorEnum.RLM, KnownColorEnum.RLM, Resource.Id.RLMCodeColumn, Resource.Id.RLMCodeColumnSort),
                    new KnownColor("Vallejo", true, Resource.Id.VallejoCodeColumn, KnownColorEnum.Vallejo, KnownColorEnum.Vallejo, Resource.Id.VallejoCodeColumn, Resource.Id.VallejoCodeColumnSort),
                    new KnownColor("Testors", true, Resource.Id.TestorsCodeColumn, KnownColorEnum.Testors, KnownColorEnum.Testors, Resource.Id.TestorsCodeColumn, Resource.Id.TestorsCodeColumnSort),
                    new KnownColor("ANA", true, Resource.Id.ANACodeColumn, KnownColorEnum.ANA, KnownColorEnum.ANA, Resource.Id.ANACodeColumn, Resource.Id.ANACodeColumnSort),
                    new KnownColor("Citadel", true, Resource.Id.CitadelCodeColumn, KnownColorEnum.Citadel, KnownColorEnum.Citadel, Resource.Id.CitadelCodeColumn, Resource.Id.CitadelCodeColumnSort),
                    new KnownColor("British Standard", true, Resource.Id.BritishCodeColumn, KnownColorEnum.BS, KnownColorEnum.BS, Resource.Id.BritishCodeColumn, Resource.Id.BritishCodeColumnSort),
                    new KnownColor("Reaper", true, Resource.Id.ReaperCodeColumn, KnownColorEnum.Reaper, KnownColorEnum.Reaper, Resource.Id.ReaperCodeColumn, Resource.Id.ReaperCodeColumnSort),
                    new KnownColor("Gunze", true, Resource.Id.GunzeCodeColumn, KnownColorEnum.Gunze, KnownColorEnum.Gunze, Resource.Id.GunzeCodeColumn, Resource.Id.GunzeCodeColumnSort),
                    new KnownColor("P3", true, Resource.Id.P3CodeColumn, KnownColorEnum.P3, KnownColorEnum.P3, Resource.Id.P3CodeColumn, Resource.Id.P3CodeColumnSort)
                }
            );
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so additions or removals by callers change
        /// the catalogue for everyone.
        /// </summary>
        public static KnownColorsList Colors { get { return colors; } }
    }
}
