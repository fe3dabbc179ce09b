/*
 * Holds red, green and blue as plain ints, with no range check on the values.
 */
namespace Common.Colors
{
    public class SharedColor
    {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        public SharedColor(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }
    }
}
