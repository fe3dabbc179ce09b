/*
 * Sort key for the RLM range: the Number of the line's first RLM color, or an empty string when
 * the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class RLMColorSorter : BaseColorSorter
    {
        public RLMColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.RLMColors.Count > 0)
            {
                return colorLine.RLMColors[0].Number;
            }
            return string.Empty;
        }
    }
}
