using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;

using Android.App;
using Android.Views;
using Android.Widget;

using Xamarin.FacebookBinding;

using Xunit;

namespace ScaleModelHelper.Tests
{
	/// <summary>
	/// Runs the app as the launcher does, in a files folder of its own, with the console kept.
	/// </summary>
	public abstract class AppTest : IDisposable
	{
		protected readonly string Files = Path.Combine(Path.GetTempPath(), "smh-" + Guid.NewGuid());
		protected readonly StringWriter Output = new StringWriter();
		private readonly TextWriter console = Console.Out;

		protected AppTest()
		{
			Environment.SetEnvironmentVariable("ANDROID_FILES_DIR", Files);
			Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", null);
			Session.ActiveSession = null;
			typeof(MainActivity).Assembly.GetType("ScaleModelHelper.Common.ColorsFinder").GetProperty("FilterText").SetValue(null, null);
			Console.SetOut(TextWriter.Synchronized(Output));
		}

		public virtual void Dispose()
		{
			Host.Quit();
			Console.SetOut(console);
			if (Directory.Exists(Files))
			{
				Directory.Delete(Files, true);
			}
		}

		protected static View View(int id)
		{
			return Host.Top.FindViewById(id);
		}

		protected static void Tap(int id)
		{
			Phone.Tap(View(id));
		}

		protected static void OpenColors()
		{
			Phone.Start();
			Tap(Resource.Id.Colors);
		}

		protected static SearchView SearchBox
		{
			get { return (SearchView)Host.Top.OptionsMenu.FindItem(Resource.Id.ColorSearch).ActionView; }
		}

		protected static List<View> Rows()
		{
			var rows = (ListView)View(Resource.Id.SearchColorsRows);
			return Enumerable.Range(0, rows.ChildCount).Select(rows.GetChildAt).ToList();
		}

		protected static List<string> RowColors()
		{
			return Rows().Select(row => row.FindViewById<TextView>(Resource.Id.FirstColumn).Text).ToList();
		}

		/// <summary>
		/// The first paint of the brand's cell in each row, blank where the row has none.
		/// </summary>
		protected static List<string> FirstCells(int brandCellId)
		{
			return Rows().Select(row => row.FindViewById(brandCellId).FindViewById<TextView>(Resource.Id.ColorCell_TextV).Text.Trim()).ToList();
		}

		/// <summary>
		/// Waits up to five seconds for work the app hands to other threads.
		/// </summary>
		protected static void Eventually(Func<bool> condition)
		{
			for (int tries = 0; tries < 50 && !condition(); tries++)
			{
				Thread.Sleep(100);
			}

			Assert.True(condition());
		}

		protected JsonElement SavedState()
		{
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(Files, "state"))).RootElement;
		}
	}
}
