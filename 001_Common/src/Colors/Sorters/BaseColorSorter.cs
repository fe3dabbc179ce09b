/*
 * Shared base for the per-range sorters: subclasses choose the key through SortField, and Compare
 * orders keys alphanumerically.
 */
using System.Collections.Generic;

namespace Common.Colors.Sorters
{
    public abstract class BaseColorSorter : IColorSorter, IComparer<string>
    {
        private readonly ColorSortDirection colorSortDirection;

        protected BaseColorSorter(ColorSortDirection colorSortDirection)
        {
            this.colorSortDirection = colorSortDirection;
        }

        public ColorSortDirection ColorSortDirection
        {
            get
            {
                return colorSortDirection;
            }
        }

        public abstract string SortField(ColorLine colorLine);

        /// <summary>
        /// An empty key against a non-empty one returns 1 for Asc and -1 for Desc, so in Asc order
        /// lines without the range sort last. The direction changes nothing else: two non-empty
        /// keys, or two empty ones, compare the same either way.
        /// </summary>
        public virtual int Compare(string x, string y)
        {
            if (string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y))
            {
                return colorSortDirection == ColorSortDirection.Asc ? 1 : -1;
            }
            if (!string.IsNullOrEmpty(x) && string.IsNullOrEmpty(y))
            {
                return colorSortDirection == ColorSortDirection.Asc ? -1 : 1;
            }

            var comparer = new AlphanumComparator();
            return comparer.Compare(x, y);
        }
    }
}
