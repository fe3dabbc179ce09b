/*
 * Sort key for the Testors range: the Number of the line's first Testors color, or an empty string
 * when the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class TestorsColorSorter : BaseColorSorter
    {
        public TestorsColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.TestorsColors.Count > 0)
            {
                return colorLine.TestorsColors[0].Number;
            }
            return string.Empty;
        }
    }
}
