/*
 * Drives the app through Phone and Host as a user would, and checks the views on Host.Top, the
 * saved state file and the console lines. Each test starts from AppTest's empty files folder and
 * reset statics, then opens its screen with Phone.Start or OpenColors. The console carries the
 * progress dialog text and the analytics lines the app writes, and several checks read those.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using ScaleModelHelper.Extensions;

using Xunit;

namespace ScaleModelHelper.Tests
{
	public class ScreenTests : AppTest
	{
		[Fact]
		public void StartShowsTheButtonsHidesTheUserAndSavesEveryBrandVisible()
		{
			Phone.Start();

			Assert.IsType<MainActivity>(Host.Top);
			Assert.Equal("Colors", ((Button)View(Resource.Id.Colors)).Text);
			Assert.Equal("Definitions", ((Button)View(Resource.Id.Definitions)).Text);
			Assert.Equal("Advanced Search", ((Button)View(Resource.Id.Search)).Text);
			Assert.True(View(Resource.Id.LoginButton).HasOnClickListeners);
			Assert.Equal(ViewStates.Gone, View(Resource.Id.LoggedInUser).Visibility);
			// On a first start the state file already lists all 15 brands, each set to visible.
			var brands = SavedState().GetProperty("DisplayColorBrands").EnumerateObject().ToList();
			Assert.Equal(15, brands.Count);
			Assert.All(brands, brand => Assert.True(brand.Value.GetBoolean()));
		}

		[Fact]
		public void ColorsLoadsBehindTheProgressDialogAndSortsByAna()
		{
			OpenColors();

			// The progress dialog's text reached the console, but the dialog is closed by the time
			// OpenColors returns.
			Assert.Contains("[Loading colors: Please wait...]", Output.ToString());
			Assert.IsType<SearchColorsActivity>(Host.Top);
			Assert.Null(Host.Dialog);
			Assert.Equal(13, Rows().Count);
			Assert.Equal("F2C300", RowColors()[0]);
			// The default sort is by ANA ascending. The sixth row's ANA cell is blank because
			// empty cells sort after every code.
			Assert.Equal(new[] { "506 - Insignia Yellow", "509 - Insignia Red", "603 - Sea Gray", "604 - Black", "613 - Olive Drab", "" }, FirstCells(Resource.Id.ANA).Take(6));
			Assert.Equal("ArrowUpFloat", ((ImageView)View(Resource.Id.ANACodeColumnSort)).DrawableName);
			Assert.Equal("Transparent", ((ImageView)View(Resource.Id.FSCodeColumnSort)).DrawableName);

			// The row that showed Vallejo's "Model Color" series is recycled for row 0, whose
			// Vallejo paint has no series.
			var list = (ListView)View(Resource.Id.SearchColorsRows);
			View vallejo = list.Adapter.GetView(0, Rows()[RowColors().IndexOf("C1121C")], list).FindViewById(Resource.Id.Vallejo);
			Assert.Equal("70.953 - Flat Yellow", vallejo.FindViewById<TextView>(Resource.Id.ColorCell_TextV).Text);
			Assert.Equal(string.Empty, vallejo.FindViewById<TextView>(Resource.Id.SeriesCell_TextView).Text);
			// Its cells are enumerated twice, and each time from the first one.
			IEnumerable<View> cells = ((ViewGroup)vallejo).Children();
			Assert.Single(cells);
			Assert.Single(cells);
		}

		[Fact]
		public void TypingFiltersTheRowsAndThePauseIsReported()
		{
			OpenColors();

			// Typing is one key at a time. The timing line names "h:re", one key short of the full
			// text, while the event for "h:red" is written on another thread, so the test polls
			// for it.
			Phone.Type(SearchBox, "h:red");
			Assert.Equal(new[] { "A01010" }, RowColors());
			Assert.Contains("analytics: timing Colors / Filter / \"h:re\"", Output.ToString());
			Eventually(() => Output.ToString().Contains("analytics: event Colors / Filter / \"h:red\" / 1"));

			Phone.Type(SearchBox, "\"red\"");
			// Quoted, the row order is C1121C then A01010.
			Assert.Equal(new[] { "C1121C", "A01010" }, RowColors());

			Phone.Type(SearchBox, string.Empty);
			Assert.Equal(13, Rows().Count);
			// Clearing the box brings back all 13 rows and reports a Reset Filter event in place
			// of a Filter one.
			Eventually(() => Output.ToString().Contains("analytics: event Colors / Reset Filter / \"\" / 0"));
		}

		[Fact]
		public void TappingAHeaderSortsByItAndEachFurtherTapReverses()
		{
			OpenColors();
			// There are six RAL codes, then a blank for the first row that has no RAL paint.
			string[] ascending = { "1003 - Signal Yellow", "3000 - Flame Red", "5002 - Ultramarine Blue", "7035 - Light Grey", "9005 - Jet Black", "9010 - Pure White", "" };

			Tap(Resource.Id.RALCodeColumn);
			Assert.Equal(ascending, FirstCells(Resource.Id.RAL).Take(7));
			Assert.Equal("ArrowUpFloat", ((ImageView)View(Resource.Id.RALCodeColumnSort)).DrawableName);
			Assert.Equal("Transparent", ((ImageView)View(Resource.Id.ANACodeColumnSort)).DrawableName);

			Tap(Resource.Id.RALCodeColumn);
			// Reversed, the six codes run from high to low, and the blank rows stay after them,
			// down to the last row.
			Assert.Equal(ascending.Take(6).Reverse().Append(""), FirstCells(Resource.Id.RAL).Take(7));
			Assert.Equal("", FirstCells(Resource.Id.RAL).Last());

			Tap(Resource.Id.RALCodeColumn);
			// A third tap goes back to ascending.
			Assert.Equal(ascending, FirstCells(Resource.Id.RAL).Take(7));
		}

		[Fact]
		public void SettingsHidesABrandsHeaderAndCellsAndSavesIt()
		{
			OpenColors();

			Phone.Menu("ConfigureColors");
			var brandList = (ListView)Host.Dialog.View;
			// Row 2 of the brand list in the settings dialog is RAL. The tap only marks it with a
			// closed eye, and OK then saves it and hides the brand.
			View ralRow = brandList.GetChildAt(2);
			Assert.Equal("RAL", ralRow.FindViewById<TextView>(Resource.Id.ColorName).Text);
			Phone.Tap(ralRow);
			Assert.Equal("eye_closed", ralRow.FindViewById<ImageView>(Resource.Id.Visible).DrawableName);
			Phone.Ok();

			Assert.Null(Host.Dialog);
			Assert.False(SavedState().GetProperty("DisplayColorBrands").GetProperty("RAL").GetBoolean());
			Assert.Equal(ViewStates.Gone, View(Resource.Id.RALCodeColumn).Visibility);
			Assert.All(Rows(), row => Assert.Equal(ViewStates.Gone, row.FindViewById(Resource.Id.RAL).Visibility));
			// FS cells stay shown, so only the unticked brand is hidden.
			Assert.All(Rows(), row => Assert.Equal(ViewStates.Visible, row.FindViewById(Resource.Id.FS).Visibility));
		}

		[Fact]
		public void SavedBrandVisibilityAppliesOnTheNextStart()
		{
			OpenColors();
			Phone.Menu("ConfigureColors");
			// Row 1 of the brand list is FS, as the checks after the restart show.
			Phone.Tap(((ListView)Host.Dialog.View).GetChildAt(1));
			Phone.Ok();
			// Quit ends the app, but the files folder is kept, so the next start reads the saved
			// brands.
			Host.Quit();

			OpenColors();

			Assert.Equal(ViewStates.Gone, View(Resource.Id.FSCodeColumn).Visibility);
			Assert.Equal(ViewStates.Gone, Rows()[0].FindViewById(Resource.Id.FS).Visibility);
		}

		[Fact]
		public void DefinitionsShowsItsTextAndLinks()
		{
			Phone.Start();
			Tap(Resource.Id.Definitions);

			Assert.Equal("Definitions", Host.Top.Title);
			var text = (TextView)View(Resource.Id.DefinitionText);
			Assert.Contains("FS - Stands for Federal Standard", text.Text);
			// The links keep the order in which the text names the standards.
			Assert.Equal(new[] { "FS", "RAL", "RLM", "BS" }, text.TextFormatted.Links.Select(link => link.Key));
		}

		[Fact]
		public void AdvancedSearchShowsTheSearchHelpAndBackReturns()
		{
			Phone.Start();
			Tap(Resource.Id.Search);

			Assert.Contains("<h1>Advanced Search</h1>", ((WebView)View(Resource.Id.webView1)).Data);
			// Back reports true when an activity is left below to return to.
			Assert.True(Host.Back());
			Assert.IsType<MainActivity>(Host.Top);
		}

		[Fact]
		public void EachActivityStartAndStopIsReportedInOrder()
		{
			OpenColors();
			Host.Back();

			// Only the start and stop lines are kept. The next activity starts before the previous
			// one stops, both on the way in and on Back.
			string[] lines = Output.ToString().Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("analytics: st")).ToArray();
			Assert.Equal(new[] { "analytics: start MainActivity", "analytics: start SearchColorsActivity", "analytics: stop MainActivity", "analytics: start MainActivity", "analytics: stop SearchColorsActivity" }, lines);
		}
	}
}
