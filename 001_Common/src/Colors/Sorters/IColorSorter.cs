/*
 * Sorter contract: compare strings and extract each color line's sort-key string.
 */
using System;
using System.Collections.Generic;

namespace Common.Colors.Sorters
{
    public interface IColorSorter : IComparer<String>
    {
        String SortField(ColorLine colorLine);
    }
}
