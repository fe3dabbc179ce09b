/*
 * Sort key for the Tamiya range: the Number of the line's first Tamiya color, or an empty string
 * when the line has no Tamiya color.
 */
namespace Common.Colors.Sorters
{
    public class TamiyaColorSorter : BaseColorSorter
    {
        public TamiyaColorSorter(ColorSortDirection colorSortDirection)
            : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.TamiyaColors.Count > 0)
            {
                return colorLine.TamiyaColors[0].Number;
            }
            return string.Empty;
        }
    }
}
