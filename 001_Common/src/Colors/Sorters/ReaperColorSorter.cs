/*
 * Sort key for the Reaper range: the Number of the line's first Reaper color, or an empty string
 * when the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class ReaperColorSorter : BaseColorSorter
    {
        public ReaperColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.ReaperColors.Count > 0)
            {
                return colorLine.ReaperColors[0].Number;
            }
            return string.Empty;
        }
    }
}
