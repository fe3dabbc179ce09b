/*
 * Sort key from the line's single optional FS color: its Number, or an empty string when the line
 * has no FS color.
 */
namespace Common.Colors.Sorters
{
    public class FSColorSorter : BaseColorSorter
    {
        public FSColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.FsColor != null)
            {
                return colorLine.FsColor.Number;
            }
            return string.Empty;
        }
    }
}
