/*
 * Sort key for the ANA range: the Number of the line's first ANA color, or an empty string when
 * the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class ANAColorSorter : BaseColorSorter
    {
        public ANAColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.ANAColors.Count > 0)
            {
                return colorLine.ANAColors[0].Number;
            }
            return string.Empty;
        }
    }
}
