/*
 * Tracks which ImageView shows the sort indicator for each color column and marks the active sort
 * column. Initialize must run before SetColorSortImage, because until then the map is empty and
 * every lookup fails. ColorSorterContainer is the immutable pair of enum and image view passed in.
 */
using System.Collections.Generic;
using Android.Widget;

namespace ScaleModelHelper.Common.Colors.Sorters
{
    public static class ColorSorter
    {
        private static Dictionary<global::Common.Colors.KnownColorEnum, ImageView> colorSorterContainers = new Dictionary<global::Common.Colors.KnownColorEnum, ImageView>();

        public static void Initialize(List<ColorSorterContainer> _colorSorterContainers)
        {            
            // A fresh dictionary on each call drops views from an earlier screen; a duplicate enum
            // in the input makes Add throw ArgumentException.
            colorSorterContainers = new Dictionary<global::Common.Colors.KnownColorEnum, ImageView>();

            foreach (var colorSorterContainer in _colorSorterContainers)
            {
                colorSorterContainers.Add(colorSorterContainer.SortByColorEnum, colorSorterContainer.ImageView);
            }
        }

        /// <summary>
        /// Clears every indicator first so only one column shows the arrow; an enum not passed to
        /// Initialize throws KeyNotFoundException.
        /// </summary>
        public static void SetColorSortImage(global::Common.Colors.KnownColorEnum sortByColorEnum)
        {
            foreach (var kvp in colorSorterContainers)
            {
                //Set all colors sorters to 'no sort'
                kvp.Value.SetImageResource(Android.Resource.Color.Transparent);
            }
            //Set the chosen sort graphic
            colorSorterContainers[sortByColorEnum].SetImageResource(Android.Resource.Drawable.ArrowUpFloat);
        }
    }

    public class ColorSorterContainer
    {
        private readonly global::Common.Colors.KnownColorEnum sortByColorEnum;
        private readonly ImageView imageView;

        public ColorSorterContainer(global::Common.Colors.KnownColorEnum sortByColorEnum, ImageView imageView)
        {
            this.sortByColorEnum = sortByColorEnum;
            this.imageView = imageView;
        }

        public global::Common.Colors.KnownColorEnum SortByColorEnum
        {
            get { return sortByColorEnum; }
        }

        public ImageView ImageView
        {
            get { return imageView; }
        }
    }
}
