/*
 * Sort key for the Gunze range: the Number of the line's first Gunze color, or an empty string
 * when the list is empty.
 */
namespace Common.Colors.Sorters
{
    public class GunzeColorSorter : BaseColorSorter
    {
        public GunzeColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }

        public override string SortField(ColorLine colorLine)
        {
            if (colorLine.GunzeColors.Count > 0)
            {
                return colorLine.GunzeColors[0].Number;
            }
            return string.Empty;
        }
    }
}
