/*
 * Ascending or descending order handed to color sorters such as VallejoColorSorter.
 */
namespace Common.Colors.Sorters
{
    public enum ColorSortDirection
    {
        Asc,
        Desc
    };
}
