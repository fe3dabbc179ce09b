/*
 * One search term: the text to look for, the range it applies to (All means any range), and
 * whether it must equal an index value or only be contained in one. ColorLine uses the copy
 * constructor to make spelling variants without changing the caller's keyword.
 */
using Common.Utilities;

namespace Common.Colors.Filters
{
    public class FilterKeyword
    {
        public FilterKeyword(string value, KnownColorEnum colorSource, FilterTypeEnum filterType)
        {
            Value = value;
            ColorSource = colorSource;
            FilterType = filterType;
        }

        public FilterKeyword(FilterKeyword filterKeyword)
        {
            Value = filterKeyword.Value;
            ColorSource = filterKeyword.ColorSource;
            FilterType = filterKeyword.FilterType;
        }

        public FilterKeyword()
        {
        }

        public KnownColorEnum ColorSource { get; set; }
        public FilterTypeEnum FilterType { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", ColorSource, Value, FilterType);
        }
    }

}
