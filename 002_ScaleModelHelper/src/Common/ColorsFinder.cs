/*
 * Holds the loaded color catalogue, the current filter text and the sort settings as static state
 * shared by every caller. InitializeColors must run before FindColors, which passes the catalogue,
 * filter text, sort column and direction to ColorFilter.FilterAndSort and returns the lines it
 * collects.
 */
using System.Collections.Generic;

using Android.Content;

using Common.Colors;
using Common.Colors.Filters;

using ScaleModelHelper.Common.Globals;
using ScaleModelHelper.Common.XML;

namespace ScaleModelHelper.Common
{
	class ColorsFinder
	{
		static ColorLines allColors;
		static string lastColorFilterText;

		static KnownColorEnum sortByColor;
		static global::Common.Colors.Sorters.ColorSortDirection sortDirection;

		public static List<ColorLine> FindColors(Context context)
		{
			return FindColors(context, sortByColor);
		}

		public static List<ColorLine> FindColors(Context context, KnownColorEnum sortByColorEnum)
		{
			var filteredColorLines = ColorFilter.FilterAndSort(allColors, lastColorFilterText, sortByColorEnum, ColorsFinder.sortDirection);

			return filteredColorLines.CollectedColorLines;
		}

		public static void InitializeColors(Context context)
		{
			// Parsing the asset and building the search index happen only on the first call; later
			// calls return at once.
			if (allColors == null)
			{
				using (var xmlStream = context.Assets.Open("ColorLines.xml"))
				{
					allColors = (ColorLines)XMLObject.ReadXMLObject(xmlStream, typeof(ColorLines));
				}
				allColors.BuildSearchIndex();
			}
		}

		public static string FilterText
		{
			get { return lastColorFilterText; }
			set { lastColorFilterText = value; }
		}

		/// <summary>
		/// Choosing the current sort column again flips its direction, and choosing another column
		/// starts ascending. For example, RAL ascending followed by RAL gives descending, RAL again
		/// gives ascending, and FS then gives FS ascending.
		/// </summary>
		public static void SetColorSort(KnownColorEnum knownColor, global::Common.Colors.Sorters.ColorSortDirection colorSortDirection)
		{
			//Toggle sort direction if so
			if (ColorsFinder.sortByColor == knownColor)
			{
				if (ColorsFinder.sortDirection == global::Common.Colors.Sorters.ColorSortDirection.Asc)
				{
					colorSortDirection = global::Common.Colors.Sorters.ColorSortDirection.Desc;
				}
				else
				{
					colorSortDirection = global::Common.Colors.Sorters.ColorSortDirection.Asc;
				}
			}
			else
			{
				colorSortDirection = global::Common.Colors.Sorters.ColorSortDirection.Asc;
			}

			ColorsFinder.sortByColor = knownColor;
			ColorsFinder.sortDirection = colorSortDirection;
		}

		/// <summary>
		/// Sets column and direction exactly as given, with no toggling.
		/// </summary>
		public static void ResetColorSort(KnownColorEnum knownColor, global::Common.Colors.Sorters.ColorSortDirection colorSortDirection)
		{
			ColorsFinder.sortByColor = knownColor;
			ColorsFinder.sortDirection = colorSortDirection;
		}
	}
}
