/*
 * Lets foreach and LINQ walk the direct children of a ViewGroup by index, not nested descendants.
 * Each GetEnumerator call returns a fresh iterator starting before the first child, so separate or
 * nested loops do not share a position.
 */
using System.Collections.Generic;
using Android.Views;
using System.Collections;

namespace ScaleModelHelper.Extensions
{
    public static class ViewGroupIteratorExtension
    {
        public static IEnumerable<View> Children(this ViewGroup viewGroup)
        {
            return new ViewGroupIterator(viewGroup);
        }
    }

    public class ViewGroupIterator : IEnumerable<View>, IEnumerator<View>
    {
        public ViewGroup ViewGroup { get; set; }
        int currentViewIndex = -1;

        public ViewGroupIterator(ViewGroup viewGroup)
        {
            this.ViewGroup = viewGroup;
        }

        #region IEnumerable<View> implementation
        public IEnumerator<View> GetEnumerator()
        {
            return new ViewGroupIterator(this.ViewGroup);
        }
        #endregion

        #region IEnumerable implementation
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion

        #region IDisposable implementation
        public void Dispose()
        {

        }
        #endregion

        #region IEnumerator implementation
        public bool MoveNext()
        {
            // The index moves first and ChildCount is read on each call, so children added or
            // removed mid-loop change what is visited. With three children it yields indexes 0, 1
            // and 2 and stops at 3.
            this.currentViewIndex++;

            var hasNext = this.currentViewIndex < this.ViewGroup.ChildCount;

            return (hasNext);
        }

        public void Reset()
        {
            this.currentViewIndex = -1;
        }

        public View Current {
            get {
                // Before the first MoveNext the index is -1, where GetChildAt returns null.
                return this.ViewGroup.GetChildAt(currentViewIndex);
            }
        }

        object IEnumerator.Current {
            get { return this.Current; }
        }
        #endregion
    }
}
