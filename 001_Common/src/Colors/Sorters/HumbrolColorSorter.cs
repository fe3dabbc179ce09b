/*
 * Sort key for the Humbrol range: the Number of the line's first Humbrol color, or an empty string
 * when the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class HumbrolColorSorter : BaseColorSorter
    {
        public HumbrolColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.HumbrolColors.Count > 0)
            {
                return colorLine.HumbrolColors[0].Number;
            }
            return string.Empty;
        }
    }
}
