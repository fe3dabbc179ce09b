/*
 * Static registry of the per-range sorters, with one set for ascending and one for descending
 * order, each keyed by the range the sorter reads. The static constructor fills both dictionaries
 * once, before first use. Callers look up a sorter by range and direction. Every caller shares the
 * same sorter instances, which works because a sorter holds no state beyond its fixed direction.
 */
using System.Collections.Generic;

namespace Common.Colors.Sorters
{
    public static class ColorSorter
    {
        /// <summary>
        /// Keys are RGB, FS and thirteen paint ranges. No sorter is registered under
        /// KnownColorEnum.All, so looking it up with the indexer throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<KnownColorEnum, IColorSorter> ascendingColorSorters;
        private static Dictionary<KnownColorEnum, IColorSorter> descendingColorSorters;

        /// <summary>
        /// Returns the shared dictionary itself, so adding or removing an entry changes it for
        /// every other caller.
        /// </summary>
        public static Dictionary<KnownColorEnum, IColorSorter> AscendingColorSorters
        {
            get
            {
                return ascendingColorSorters;
            }
        }

        public static Dictionary<KnownColorEnum, IColorSorter> DescendingColorSorters
        {
            get
            {
                return descendingColorSorters;
            }
        }

        /// <summary>
        /// The runtime runs a static constructor once, before the class is first accessed, so both
        /// dictionaries are full by the time either property is read. The Count checks see
        /// dictionaries that were just created and are empty, so both blocks run.
        /// </summary>
        static ColorSorter()
        {
            ascendingColorSorters = new Dictionary<KnownColorEnum, IColorSorter>();
            descendingColorSorters = new Dictionary<KnownColorEnum, IColorSorter>();

            if (ascendingColorSorters.Count == 0)
            {
                // Adding the same key twice would throw ArgumentException inside the static
                // constructor, and every later access to the class would then throw
                // TypeInitializationException.
                ascendingColorSorters.Add(KnownColorEnum.RGB, new RGBColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.FS, new FSColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Humbrol, new HumbrolColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Revell, new RevellColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.RAL, new RALColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Tamiya, new TamiyaColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.RLM, new RLMColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Vallejo, new VallejoColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Testors, new TestorsColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.ANA, new ANAColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Citadel, new CitadelColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.BS, new BSColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Reaper, new ReaperColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.Gunze, new GunzeColorSorter(ColorSortDirection.Asc));
                ascendingColorSorters.Add(KnownColorEnum.P3, new P3ColorSorter(ColorSortDirection.Asc));
            }

            if (descendingColorSorters.Count == 0)
            {
                // Same ranges as above, built with Desc so that the Compare methods put empty keys
                // and black first.
                descendingColorSorters.Add(KnownColorEnum.RGB, new RGBColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.FS, new FSColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Humbrol, new HumbrolColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Revell, new RevellColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.RAL, new RALColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Tamiya, new TamiyaColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.RLM, new RLMColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Vallejo, new VallejoColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Testors, new TestorsColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.ANA, new ANAColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Citadel, new CitadelColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.BS, new BSColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Reaper, new ReaperColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.Gunze, new GunzeColorSorter(ColorSortDirection.Desc));
                descendingColorSorters.Add(KnownColorEnum.P3, new P3ColorSorter(ColorSortDirection.Desc));
            }
        }
    }
}
