/*
 * String helpers that drop a StringBuilder's final character and cut a string into fixed-length
 * chunks.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Common.Utilities
{
    public static class GlobalExtensions
    {
        /// <summary>
        /// Removes the last character in the string.
        /// </summary>
        public static void RemoveLastCharacter(this StringBuilder sb)
        {
            // Expects the builder to hold at least one character.
            sb.Remove(sb.Length - 1, 1);
        }

        public static string[] SplitBySubPieceLength(this String source, int subPieceLength)
        {
            var returnList = new List<string>();
            var index = 0;
            // Steps forward by subPieceLength, and the last piece keeps only what remains:
            // "abcdefg" with 3 gives "abc", "def", "g", while an empty source gives an empty
            // array.
            while (index < source.Length)
            {
                if (source.Length - index < subPieceLength)
                {
                    returnList.Add(source.Substring(index, source.Length - index));
                }
                else
                {
                    returnList.Add(source.Substring(index, subPieceLength));
                }
                index += subPieceLength;
            }
            return returnList.ToArray();
        }
    }
}
