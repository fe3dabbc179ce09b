/*
 * Compares two strings by splitting each into runs of digits and runs of other characters, then
 * comparing the runs pair by pair. For example, "XF2" sorts before "XF10": "XF" ties with "XF",
 * then 2 is less than 10. Digit runs compare as integers and other runs with string.CompareTo,
 * which uses the current culture. A non-string argument returns 0.
 */
using System;
using System.Collections;
using System.Text;

namespace Common.Colors.Sorters
{
    public class AlphanumComparator : IComparer
    {
        private enum ChunkType { Alphanumeric, Numeric }

        /// <summary>
        /// True when ch is the same kind of character, digit or not, as otherCh, which is the first
        /// character of the chunk being built.
        /// </summary>
        private bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
            {
                type = ChunkType.Numeric;
            }

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch)) || (type == ChunkType.Numeric && !char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        public int Compare(object x, object y)
        {

            string s1 = x as string;
            if (s1 == null)
            {
                return 0;
            }

            string s2 = y as string;
            if (s2 == null)
            {
                return 0;
            }

            int thisMarker = 0, thisNumericChunk = 0;
            int thatMarker = 0, thatNumericChunk = 0;

            // When all earlier chunks tie and one string runs out first, that string sorts first:
            // "A1" against "A1B" gives -1.
            while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
            {
                if (thisMarker >= s1.Length)
                {
                    return -1;
                }
                if (thatMarker >= s2.Length)
                {
                    return 1;
                }
                char thisCh = s1[thisMarker];
                char thatCh = s2[thatMarker];

                StringBuilder thisChunk = new StringBuilder();
                StringBuilder thatChunk = new StringBuilder();

                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
                {
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
                {
                    thatChunk.Append(thatCh);
                    thatMarker++;

                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                    }
                }

                int result = 0;
                // If both chunks contain numeric characters, sort them numerically
                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
                {
                    // Leading zeros vanish here, so "007" and "7" tie and the loop goes on. A run
                    // too long for an int makes Convert.ToInt32 throw OverflowException.
                    thisNumericChunk = Convert.ToInt32(thisChunk.ToString());
                    thatNumericChunk = Convert.ToInt32(thatChunk.ToString());

                    if (thisNumericChunk < thatNumericChunk)
                    {
                        result = -1;
                    }

                    if (thisNumericChunk > thatNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    // Also reached when only one chunk is numeric, so "1" against "A" is decided
                    // by the culture's string order.
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }
    }
}
