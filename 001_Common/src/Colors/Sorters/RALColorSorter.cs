/*
 * Sort key for the RAL range: the Number of the line's first RAL color, or an empty string when
 * the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class RALColorSorter : BaseColorSorter
    {
        public RALColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.RalColors.Count > 0)
            {
                return colorLine.RalColors[0].Number;
            }
            return string.Empty;
        }
    }
}
