/*
 * Sort key for the P3 range: the Number of the line's first P3 color, or an empty string when the
 * list is empty.
 */
namespace Common.Colors.Sorters
{
    public class P3ColorSorter : BaseColorSorter
    {
        public P3ColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.P3Colors.Count > 0)
            {
                return colorLine.P3Colors[0].Number;
            }
            return string.Empty;
        }
    }
}
