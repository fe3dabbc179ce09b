/*
 * Converts a SharedColor's red, green and blue into a fully opaque Android color.
 */
using Common.Colors;

namespace ScaleModelHelper.Extensions
{
	public static class GlobalExtensions
	{
		public static Android.Graphics.Color ToAndroidColor(this SharedColor color)
		{
			return new Android.Graphics.Color(color.R, color.G, color.B);
		}
	}
}
