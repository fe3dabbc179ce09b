/*
 * Filters a ColorLines collection by a space-separated search text and then sorts it by one
 * color-source column. The text is split into tokens, and each token becomes a FilterKeyword with
 * a value, a source and an exact-or-contains type. Tokens can name a source either as
 * "prefix:value" or as letters followed by digits. Each line is then kept when it matches the
 * keyword list. Sorting uses a key selector and comparer looked up by column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Common.Colors.Filters;
using Common.Colors.Sorters;

namespace Common.Colors
{
	public static class ColorFilter
	{
		/// <summary>
		/// With empty filter text the input object itself is returned, so sorting replaces the
		/// caller's CollectedColorLines list too.
		/// </summary>
		public static ColorLines FilterAndSort(ColorLines colors, string filterText, KnownColorEnum sortColumn, ColorSortDirection sortDirection)
		{
			var filteredList = new ColorLines();

			if (!string.IsNullOrEmpty(filterText))
			{
				List<FilterKeyword> requestedFilterKeywords = BuildRequestedFilterKeywords(filterText);


				foreach (ColorLine colorLine in colors.CollectedColorLines)
				{
					bool lineMatches = colorLine.MatchesFilterKeywords(requestedFilterKeywords);

					if (lineMatches)
					{
						filteredList.CollectedColorLines.Add(colorLine);
					}
				}
			}
			else
			{
				filteredList = colors;
			}

			// None and All are not sortable columns, so the list keeps its current order.
			if (sortColumn != KnownColorEnum.None && sortColumn != KnownColorEnum.All)
			{
				if (sortDirection == ColorSortDirection.Asc)
				{
					IColorSorter ascendingColorSorter = ColorSorter.AscendingColorSorters[sortColumn];
					filteredList.CollectedColorLines = filteredList.CollectedColorLines.OrderBy(ascendingColorSorter.SortField, ascendingColorSorter).ToList();
				}
				else
				{
					IColorSorter descendingColorSorter = ColorSorter.DescendingColorSorters[sortColumn];
					filteredList.CollectedColorLines = filteredList.CollectedColorLines.OrderByDescending(descendingColorSorter.SortField, descendingColorSorter).ToList();
				}
			}

			return filteredList;
		}

		/// <summary>
		/// Splitting on single spaces means two spaces in a row give an empty token, which becomes
		/// an empty Contains keyword.
		/// </summary>
		private static List<FilterKeyword> BuildRequestedFilterKeywords(string filterText)
		{
			var filterKeywords = new List<FilterKeyword>();
			string[] splitFilters = filterText.Split(' ');

			foreach (string splitFilter in splitFilters)
			{
				string filterValue = string.Empty;
				KnownColorEnum filterColorSource = KnownColorEnum.All;

				// Look for a colon indicating they know what they're looking for.
				if (splitFilter.Contains(":"))
				{
					var possibleFilterParts = splitFilter.Split(':');
					
					if (possibleFilterParts.Length == 2 && possibleFilterParts[0].Length > 0 && possibleFilterParts[1].Length > 0)
					{
						Tuple<bool, KnownColorEnum> colorSourceDetails = TryFindColorSource(possibleFilterParts[0]);

						if (colorSourceDetails.Item1)
						{
							filterValue = possibleFilterParts[1].ToLower();
							filterColorSource = colorSourceDetails.Item2;
						}
					}
				}
				else
				{
					// The pattern is not anchored and only matches lowercase letters, so "XF1"
					// falls through to the plain lowercase branch. "xf12" splits into "xf" and
					// "12". A known prefix keeps only the digits; an unknown prefix keeps the
					// whole token as typed.
					Match match = Regex.Match(splitFilter, @"([a-z]+)([0-9]+)");

					if (match.Success)
					{
						if (match.Groups.Count == 3 && match.Groups[1].Length > 0 && match.Groups[2].Length > 0)
						{
							Tuple<bool, KnownColorEnum> colorSourceDetails = TryFindColorSource(match.Groups[1].Value);

							if (colorSourceDetails.Item1)
							{
								filterValue = match.Groups[2].Value.ToLower();
								filterColorSource = colorSourceDetails.Item2;
							}
							else
							{
								filterValue = splitFilter;
								filterColorSource = KnownColorEnum.All;
							}
						}
					}
					else
					{
						filterValue = splitFilter.ToLower();
					}
				}

				// The type is chosen before the quotes are stripped. The token "\"red\"" becomes
				// an Exact keyword with the value red.
				FilterTypeEnum filterType = SelectFilterType(filterValue);

				filterValue = filterValue.Replace("\"", "");

				// Handle a few aliases
				if (filterValue == "grey" || filterValue == "gray")
				{
					filterKeywords.Add(new FilterKeyword("gray", filterColorSource, filterType));
					filterKeywords.Add(new FilterKeyword("grey", filterColorSource, filterType));
				}
				else
				{
					filterKeywords.Add(new FilterKeyword(filterValue, filterColorSource, filterType));
				}
			}

			return filterKeywords;
		}

		/// <summary>
		/// The first enum value in declaration order whose lowercased name starts with the header
		/// wins, so a short prefix picks the earliest member. Callers pass only non-empty headers.
		/// </summary>
		private static Tuple<bool, KnownColorEnum> TryFindColorSource(string possibleColorSourceHeader)
		{
			bool foundMatch = false;
			var colorSourceMatch = KnownColorEnum.None;

			foreach (KnownColorEnum value in Enum.GetValues(typeof(KnownColorEnum)))
			{
				// RGB does not cut it
				if (value != KnownColorEnum.RGB &&
					value != KnownColorEnum.All &&
					value != KnownColorEnum.None &&
					value.ToString().ToLower().StartsWith(possibleColorSourceHeader.ToLower()))
				{
					foundMatch = true;
					colorSourceMatch = value;
					break;
				}
			}

			return new Tuple<bool, KnownColorEnum>(foundMatch, colorSourceMatch);
		}

		private static FilterTypeEnum SelectFilterType(string filterValue)
		{
			FilterTypeEnum filterType;

			// Only a value with a quote at both ends counts as Exact; everything else is Contains.
			if (filterValue.StartsWith("\"") && filterValue.EndsWith("\""))
			{
				filterType = FilterTypeEnum.Exact;
			}
			else
			{
				filterType = FilterTypeEnum.Contains;
			}

			return filterType;
		}
	}
}
