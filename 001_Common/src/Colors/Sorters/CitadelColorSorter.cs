/*
 * Sort key for the Citadel range: the Number of the line's first Citadel color, or an empty string
 * when the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class CitadelColorSorter : BaseColorSorter
    {
        public CitadelColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.CitadelColors.Count > 0)
            {
                return colorLine.CitadelColors[0].Number;
            }
            return string.Empty;
        }
    }
}
