using System;
using System.Globalization;

namespace Common.Utilities
{
    /// <summary>
    /// Contains utility methods for dealing with hex values in the application.
    /// </summary>
    public static class Hex
    {
        public static int ToInt(string hexText)
        {
            // Takes bare hex digits only: a "0x" or "#" prefix makes it throw FormatException.
            // Eight digits can come back negative, since "FFFFFFFF" gives -1.
            return Int32.Parse(hexText, NumberStyles.HexNumber);
        }
    }
}
