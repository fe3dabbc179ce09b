/*
 * Process-wide statics: the API base address, which the SCALEMODELHELPER_API environment variable
 * can override, and the current application state.
 */
using Common.ApplicationState;

namespace ScaleModelHelper.Common.Globals
{
	public static class Globals
	{
		public static string APIAddress { get { return System.Environment.GetEnvironmentVariable("SCALEMODELHELPER_API") ?? "http://server.example/scalemodelhelperonline/api"; } }

		public static global::Common.ApplicationState.ApplicationState ApplicationState { get; set; }
	}
}
