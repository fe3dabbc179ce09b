/*
 * Sorts lines by their raw RGB hex string instead of a paint number.
 */
using Common.Colors.Sorters;

namespace Common.Colors.Sorters
{
    public class RGBColorSorter : BaseColorSorter
    {
        public RGBColorSorter(ColorSortDirection colorSortDirection)
            : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            return colorLine.RGB;
        }

        /// <summary>
        /// Pure black "000000" goes last in ascending order and first in descending order.
        /// Everything else compares ordinally by character code, so "0000FF" comes before "FF0000".
        /// </summary>
        public override int Compare(string x, string y)
        {
            if (x == "000000" && y != "000000")
            {
                return this.ColorSortDirection == ColorSortDirection.Asc ? 1 : -1;
            }
            if (x != "000000" && y == "000000")
            {
                return this.ColorSortDirection == ColorSortDirection.Asc ? -1 : 1;
            }
            return string.CompareOrdinal(x, y);
        }
    }
}
