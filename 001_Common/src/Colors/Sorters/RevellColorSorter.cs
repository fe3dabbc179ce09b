/*
 * Sort key for the Revell range: the Number of the line's first Revell color, or an empty string
 * when the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class RevellColorSorter : BaseColorSorter
    {
        public RevellColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.RevellColors.Count > 0)
            {
                return colorLine.RevellColors[0].Number;
            }
            return string.Empty;
        }
    }
}
