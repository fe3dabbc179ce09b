using System;

namespace Common.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// Checks whether the string contains the given text with a specified case sensitivity
        /// </summary>
        /// <param name="source">Source text</param>
        /// <param name="toCheck">Text to be checked</param>
        /// <param name="comp">Case sensitivity</param>
        /// <returns>The value which determines whether the string contains the given text.</returns>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // An empty toCheck always matches because IndexOf returns 0 for it.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// Tells whether a string contains the given text. (Case INsensitive)
        /// </summary>
        /// <param name="source">Source text</param>
        /// <param name="toCheck">Text to check for</param>
        public static bool ContainsCaseInsensitive(this string source, string toCheck)
        {
            // Uses an ordinal comparison, so case folding ignores the current culture.
            return source.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
