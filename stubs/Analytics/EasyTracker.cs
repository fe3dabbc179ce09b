// Stand-in for Com.Google.Analytics.Tracking.Android (Google Analytics' EasyTracker): nothing is
// sent anywhere; each hit is printed as one line.
using System;

using Android.App;

namespace Com.Google.Analytics.Tracking.Android
{
	public class Tracker
	{
		public void SendEvent(string category, string action, string label, Java.Lang.Long value)
		{
			Console.WriteLine("analytics: event " + category + " / " + action + " / \"" + label + "\" / " + value);
		}

		public void SendTiming(string category, long intervalInMilliseconds, string name, string label)
		{
			Console.WriteLine("analytics: timing " + category + " / " + name + " / \"" + label + "\" / " + intervalInMilliseconds + " ms");
		}
	}

	public class EasyTracker
	{
		private static readonly EasyTracker instance = new EasyTracker();
		private static readonly Tracker tracker = new Tracker();

		public static EasyTracker Instance
		{
			get { return instance; }
		}

		public static Tracker Tracker
		{
			get { return tracker; }
		}

		public void ActivityStart(Activity activity)
		{
			Console.WriteLine("analytics: start " + activity.GetType().Name);
		}

		public void ActivityStop(Activity activity)
		{
			Console.WriteLine("analytics: stop " + activity.GetType().Name);
		}
	}
}
