/*
 * Represents one RGB shade and the paint codes from each range that match it, read from XML
 * through the serializer attributes. BuildSearchIndex flattens the FS color and every range list
 * into keyword entries. MatchesFilterKeywords then tests a set of filter keywords against those
 * entries. BuildSearchIndex has to run before matching: until it does, the index is empty, so any
 * non-empty filter set fails, while an empty filter set always matches. The sorters use the first
 * entry of a range list as the line's sort key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common.Colors.Filters;
using Common.Colors.Sorters;
using Common.Colors.SpecificColors;
using Common.Utilities;

namespace Common.Colors
{
    public class ColorLine
    {
        /// <summary>
        /// Expected as six hex digits, red then green then blue; Color reads them by position, so a
        /// shorter or null value makes that getter throw.
        /// </summary>
        [XmlAttribute]
        public string RGB { get; set; }

        [XmlElement("FS")]
        public FSColor FsColor { get; set; }

        /// <summary>
        /// Cache for SearchColors; it stays null until that getter first runs.
        /// </summary>
        private List<BaseColor> searchColors;
        /// <summary>
        /// Built once on first read, with the FS color first and then each range in a fixed order.
        /// The cache is never reset, so changes made to the lists after that are not picked up.
        /// </summary>
        private List<BaseColor> SearchColors
        {
            get
            {
                // Any range list set to null by a caller makes AddRange throw here, since the
                // constructor's empty lists are the only guard.
                if (searchColors == null)
                {
                    searchColors = new List<BaseColor>();
                    if (FsColor != null)
                    {
                        searchColors.Add(FsColor);
                    }
                    searchColors.AddRange(RalColors);
                    searchColors.AddRange(HumbrolColors);
                    searchColors.AddRange(RevellColors);
                    searchColors.AddRange(TamiyaColors);
                    searchColors.AddRange(RLMColors);
                    searchColors.AddRange(VallejoColors);
                    searchColors.AddRange(TestorsColors);
                    searchColors.AddRange(ANAColors);
                    searchColors.AddRange(CitadelColors);
                    searchColors.AddRange(BSColors);
                    searchColors.AddRange(ReaperColors);
                    searchColors.AddRange(GunzeColors);
                    searchColors.AddRange(P3Colors);
                }
                return searchColors;
            }
        }

        [XmlArray(ElementName = "RAL"), XmlArrayItem("RAL")]
        public List<RALColor> RalColors { get; set; }

        /// <summary>
        /// Every range starts as an empty list so SearchColors and the sorters can read Count and
        /// call AddRange without null checks.
        /// </summary>
        public ColorLine()
        {
            RalColors = new List<RALColor>();
            HumbrolColors = new List<HumbrolColor>();
            RevellColors = new List<RevellColor>();
            TamiyaColors = new List<TamiyaColor>();
            RLMColors = new List<RLMColor>();
            VallejoColors = new List<VallejoColor>();
            TestorsColors = new List<TestorsColor>();
            ANAColors = new List<ANAColor>();
            CitadelColors = new List<CitadelColor>();
            BSColors = new List<BSColor>();
            ReaperColors = new List<ReaperColor>();
            GunzeColors = new List<GunzeColor>();
            P3Colors = new List<P3Color>();
        }

        [XmlArray("Humbrol"), XmlArrayItem("Humbrol")]
        public List<HumbrolColor> HumbrolColors { get; set; }

        [XmlArray("Revell"), XmlArrayItem("Revell")]
        public List<RevellColor> RevellColors { get; set; }

        [XmlArray(ElementName = "Tamiya"), XmlArrayItem("Tamiya")]
        public List<TamiyaColor> TamiyaColors { get; set; }

        [XmlArray(ElementName = "RLM"), XmlArrayItem("RLM")]
        public List<RLMColor> RLMColors { get; set; }

        [XmlArray(ElementName = "Vallejo"), XmlArrayItem("Vallejo")]
        public List<VallejoColor> VallejoColors { get; set; }

        [XmlArray(ElementName = "Testors"), XmlArrayItem("Testors")]
        public List<TestorsColor> TestorsColors { get; set; }

        [XmlArray(ElementName = "ANA"), XmlArrayItem("ANA")]
        public List<ANAColor> ANAColors { get; set; }

        [XmlArray(ElementName = "Citadel"), XmlArrayItem("Citadel")]
        public List<CitadelColor> CitadelColors { get; set; }

        [XmlArray(ElementName = "BS"), XmlArrayItem("BS")]
        public List<BSColor> BSColors { get; set; }

        [XmlArray("Reaper"), XmlArrayItem("Reaper")]
        public List<ReaperColor> ReaperColors { get; set; }

        [XmlArray(ElementName = "Gunze"), XmlArrayItem("Gunze")]
        public List<GunzeColor> GunzeColors { get; set; }

        [XmlArray(ElementName = "P3"), XmlArrayItem("P3")]
        public List<P3Color> P3Colors { get; set; }

        /// <summary>
        /// Parsed anew on each read from character pairs of RGB: "FF8000" gives "FF", "80" and "00"
        /// for red, green and blue.
        /// </summary>
        public SharedColor Color
        {
            get
            {
                int red = Hex.ToInt(RGB.Substring(0, 2));
                int green = Hex.ToInt(RGB.Substring(2, 2));
                int blue = Hex.ToInt(RGB.Substring(4, 2));
                return new SharedColor(red, green, blue);
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Filled only by BuildSearchIndex and never cleared, so building twice stores each keyword
        /// twice.
        /// </summary>
        private List<FilterKeyword> searchIndexKeywords = new List<FilterKeyword>();

        /// <summary>
        /// Every filter keyword must be found, and one matching index entry per keyword is enough.
        /// The first keyword without a match ends the loop with false.
        /// </summary>
        public bool MatchesFilterKeywords(List<FilterKeyword> filterKeywords)
        {
            bool matched = true;
            bool hasMatch;

            foreach (FilterKeyword filterKeyword in filterKeywords)
            {
                hasMatch = false;
                foreach (FilterKeyword searchIndexKeyword in searchIndexKeywords)
                {
                    // The spelling variants are rebuilt for each index entry, so the work grows
                    // with the filter count times the index size.
                    var possibleSearchKeywords = new List<FilterKeyword>();

                    // Either spelling in the filter finds both spellings in the index.
                    if (filterKeyword.Value == "grey" || filterKeyword.Value == "gray")
                    {
                        // Special for grey/gray
                        var possibleFilterKeyword = new FilterKeyword(filterKeyword) {Value = "grey"};
                        possibleSearchKeywords.Add(possibleFilterKeyword);
                        possibleFilterKeyword = new FilterKeyword(filterKeyword) {Value = "gray"};
                        possibleSearchKeywords.Add(possibleFilterKeyword);
                    }
                    else
                    {
                        possibleSearchKeywords.Add(filterKeyword);

                        // A value such as "x12" also tries "x-12". Replace changes every "x" in
                        // the value, not just the one before the digits. "xf12" does not match
                        // this pattern because an f follows the x.
                        var xNumberMatch = System.Text.RegularExpressions.Regex.Match(filterKeyword.Value, @"x([0-9]+)");
                        if (xNumberMatch.Success)
                        {
                            possibleSearchKeywords.Add(new FilterKeyword(filterKeyword) { Value = filterKeyword.Value.Replace("x", "x-") });
                        }

                        var xfNumberMatch = System.Text.RegularExpressions.Regex.Match(filterKeyword.Value, @"xf([0-9]+)");
                        if (xfNumberMatch.Success)
                        {
                            possibleSearchKeywords.Add(new FilterKeyword(filterKeyword) { Value = filterKeyword.Value.Replace("xf", "xf-") });
                        }
                    }

                    // All searches every range, while any other source only looks at index
                    // keywords from that same range.
                    if (filterKeyword.ColorSource == KnownColorEnum.All || filterKeyword.ColorSource == searchIndexKeyword.ColorSource)
                    {
                        // Exact needs the whole index value to equal a variant, case-sensitively.
                        // Any other filter type matches when the index value contains the variant
                        // ignoring case, so "blu" finds "blue".
                        if (filterKeyword.FilterType == FilterTypeEnum.Exact)
                        {
                            if (possibleSearchKeywords.Any(possibleSearchKeyWord => searchIndexKeyword.Value == possibleSearchKeyWord.Value))
                            {
                                hasMatch = true;
                            }
                        }
                        else
                        {
                            if (possibleSearchKeywords.Any(possibleSearchKeyWord => searchIndexKeyword.Value.Contains(possibleSearchKeyWord.Value, StringComparison.OrdinalIgnoreCase)))
                            {
                                hasMatch = true;
                            }
                        }
                        // Stop scanning the index for this filter keyword once one entry has
                        // matched.
                        if (hasMatch)
                        {
                            break;
                        }
                    }
                }

                if (hasMatch == false)
                {
                    // One keyword didn't match so the whole set is not matching.
                    matched = false;
                    break;
                }
            }

            return matched;
        }

        /// <summary>
        /// For each color in SearchColors, adds its number and each word of its name, all as
        /// Contains entries tagged with that color's source. For example, the name "Sky Blue-Grey,
        /// Matt." becomes "sky", "bluegrey" and "matt", because hyphens and punctuation are removed
        /// rather than turned into spaces.
        /// </summary>
        public void BuildSearchIndex()
        {
            string[] splitted;
            foreach (var searchColor in SearchColors)
            {
                // The number is kept as given, not lower-cased, so an Exact filter on a number
                // must match its case.
                searchIndexKeywords.Add(new FilterKeyword(searchColor.Number, searchColor.ColorSource, FilterTypeEnum.Contains));
                splitted = searchColor.Name.ToLower().Replace(",", "").Replace(".", "").Replace("\\", "").Replace("/", "").Replace("-", "").Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                foreach (var split in splitted)
                {
                    searchIndexKeywords.Add(new FilterKeyword(split, searchColor.ColorSource, FilterTypeEnum.Contains));
                }
            }
        }
    }
}
