/*
 * Sort key for the BS range: the Number of the line's first BS color, or an empty string when the
 * list is empty.
 */
namespace Common.Colors.Sorters
{
    public class BSColorSorter : BaseColorSorter
    {
        public BSColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.BSColors.Count > 0)
            {
                return colorLine.BSColors[0].Number;
            }
            return string.Empty;
        }
    }
}
