/*
 * Sorts color lines by Vallejo number, handing the chosen direction on to BaseColorSorter.
 */
using System;

namespace Common.Colors.Sorters
{
    public class VallejoColorSorter : BaseColorSorter
    {
        public VallejoColorSorter(ColorSortDirection colorSortDirection) : base(colorSortDirection)
        {
        }
        
        public override String SortField(ColorLine colorLine)
        {
            // Only the first Vallejo color counts; lines without one sort on an empty key.
            return colorLine.VallejoColors.Count <= 0 ? String.Empty : colorLine.VallejoColors[0].Number;
        }
    }
}
