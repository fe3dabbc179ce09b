/*
 * Shows a list of paint colors, each column header sorting the list by one color brand, with a
 * delayed-report search filter and a settings dialog that shows or hides brands. Sort order and
 * filter text live in the static ColorsFinder, and brand visibility lives in the KnownColors
 * entries and Globals.ApplicationState, so every list rebuild reads this shared state rather than
 * fields of the activity. Each change replaces the list's adapter with a new ColorRowAdapter.
 * OnCreate must register the header sort images with ColorSorter before the first sort image is
 * set.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using System;
using System.Collections.Generic;
using Android.Widget;
using ScaleModelHelper.Extensions;
using ScaleModelHelper.Common.Colors;
using ScaleModelHelper.Common.Colors.Sorters;
using ColorSorter = ScaleModelHelper.Common.Colors.Sorters.ColorSorter;
using ScaleModelHelper.Common.ApplicationState;
using ScaleModelHelper.Common.Globals;
using System.Threading.Tasks;
using ScaleModelHelper.Common;
using Common.Colors;
using Common.Colors.Sorters;
using System.Timers;
using Com.Google.Analytics.Tracking.Android;

namespace ScaleModelHelper
{
	[Activity (Label = "Search Colors")]			
	public class SearchColorsActivity : Activity, AbsListView.IOnScrollListener
	{
		private List<ColorLine> colorLines;
		private ListView searchColorsTable;
		private int lastSelectedColorLine;
		private Timer queryTextChangedTimer;

		public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			return;
		}
			
		protected override void OnStart ()
		{
			base.OnStart ();
			// A new one-shot timer is built on every start; with AutoReset false it fires once,
			// 1500 ms after the last restart, and each fire calls queryTextChanged.
			queryTextChangedTimer = new Timer(1500);
			queryTextChangedTimer.AutoReset = false;
			queryTextChangedTimer.Elapsed += new ElapsedEventHandler(queryTextChanged);
			Com.Google.Analytics.Tracking.Android.EasyTracker.Instance.ActivityStart (this);
		}

		protected override void OnStop ()
		{			
			base.OnStop ();
			// Stopping here keeps a pending filter report from firing while the activity is
			// stopped.
			queryTextChangedTimer.Stop();
			Com.Google.Analytics.Tracking.Android.EasyTracker.Instance.ActivityStop (this);
		}
		
		public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
		{
			return;

		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Android requires window features to be requested before SetContentView.
			this.RequestWindowFeature (WindowFeatures.ActionBar);
			
			this.SetContentView (Resource.Layout.SearchColors);
			
			// The header sort image views are handed to ColorSorter before SetColorSortImage below
			// uses them.
			this.InitializeKnownColors ();
			
			ApplicationStateFactory.ApplyApplicationState ();
			
			ColorsFinder.ResetColorSort (KnownColorEnum.ANA, ColorSortDirection.Asc);	
			ColorSorter.SetColorSortImage (KnownColorEnum.ANA);		
			
			colorLines = ColorsFinder.FindColors (this, KnownColorEnum.ANA);			
		
			searchColorsTable = this.FindViewById<ListView> (Resource.Id.SearchColorsRows);		
			
			var adapter = new ColorRowAdapter (this, colorLines);
			
			searchColorsTable.Adapter = adapter;            	
			
			searchColorsTable.SetOnScrollListener (this);						
			
			this.InitializeColorHeaders();
		}
		
		private void UpdateColorHeaders()
		{
			View headerView = null;
						
			foreach (KnownColor knownColor in KnownColors.Colors) 
			{
				headerView = this.FindViewById (knownColor.ColorHeaderID);										
						
				headerView.Visibility = knownColor.IsVisible ? ViewStates.Visible : ViewStates.Gone;            
			}
		}
		
		private void InitializeColorHeaders()
		{
			// The sort is reset to ANA ascending again before the header click handlers are
			// attached.
			ColorsFinder.ResetColorSort (KnownColorEnum.ANA, ColorSortDirection.Asc);						
			View headerView = null;
			
			foreach (KnownColor knownColor in KnownColors.Colors) 
			{
				headerView = this.FindViewById (knownColor.ColorHeaderID);				
				
				// Each click handler captures this per-iteration copy rather than the loop
				// variable, so every header sorts by its own color.
				var knownColorClosure = knownColor;
				
				headerView.Click += delegate 
				{
					ColorsFinder.SetColorSort (knownColorClosure.SortByColor, ColorSortDirection.Asc);										
					
					ColorSorter.SetColorSortImage (knownColorClosure.SortByColor);		
					
					// The list is rebuilt from scratch with results re-sorted by the clicked
					// brand.
					searchColorsTable.Adapter = new ColorRowAdapter (this, ColorsFinder.FindColors (this, knownColorClosure.SortByColor));
				};
				
				headerView.Visibility = knownColor.IsVisible ? ViewStates.Visible : ViewStates.Gone;
			}			
		}
		
		private void InitializeKnownColors()
		{
			List<ColorSorterContainer> colorSorterContainers = new List<ColorSorterContainer> ();
			
			View headerColumn = null;
			ImageView headerImageView = null;
			
			foreach (KnownColor knownColor in KnownColors.Colors) 
			{
				headerColumn = this.FindViewById (knownColor.ColorColumnHeaderViewID);				
				
				headerImageView = headerColumn.FindViewById<ImageView> (knownColor.ColorColumnHeaderSortViewID);
				
				colorSorterContainers.Add(new ColorSorterContainer (knownColor.ColorType, headerImageView));
			}
			
			ColorSorter.Initialize (colorSorterContainers);            
		}
		
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.SearchColorsMenu, menu);			
			
			var searchView = (SearchView)menu.FindItem (Resource.Id.ColorSearch).ActionView;
				
			searchView.QueryTextChange += new EventHandler<SearchView.QueryTextChangeEventArgs> (searchView_QueryTextChange);
			
			// A filter kept in ColorsFinder is put back into the search box, and expanding the
			// view shows it to the user.
			string filter = ColorsFinder.FilterText;
			
			if (!String.IsNullOrEmpty(filter))
			{				
				searchView.SetQuery(filter, true);
				searchView.Iconified = false;
			}
			
			return true;
		}
		
		public override bool OnOptionsItemSelected (IMenuItem menuItem)
		{		
			if (menuItem.ItemId == Resource.Id.ConfigureColors) 
			{
				View dialogView = LayoutInflater.Inflate (Resource.Layout.Settings, null);				
				
				var listView = dialogView.FindViewById<ListView>(Resource.Id.SpecificColorSettings);
				
				// Tapping a row in the settings list toggles that brand's visibility right away,
				// but the change is stored only when OK is pressed.
				listView.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) => 
				{
					this.ToggleColorVisibility(sender, args.Position);
				};
										
				listView.Adapter = new SettingsColorRow (this);

				new AlertDialog.Builder(this)
					.SetTitle("Settings")
					.SetPositiveButton("OK", settings_okClicked)
					.SetView(dialogView)
						.Show();				
			}
			
			return true;
		}
		
		/// <summary>
		/// The timer fires on its own thread once typing has paused for 1.5 seconds, so the report
		/// runs on the UI thread; it reports only the final filter text and the row count it produced,
		/// or a reset event when the text is empty.
		/// </summary>
		void queryTextChanged (object sender, ElapsedEventArgs e)
		{
			RunOnUiThread(() =>
			{
				if (!String.IsNullOrEmpty(ColorsFinder.FilterText))
				{												
					EasyTracker.Tracker.SendEvent("Colors", "Filter", ColorsFinder.FilterText, new Java.Lang.Long(searchColorsTable.Adapter.Count));				
				}
				else
				{
					EasyTracker.Tracker.SendEvent("Colors", "Reset Filter", string.Empty, new Java.Lang.Long(0));
				}
			});
		}
		
		void searchView_QueryTextChange (object sender, SearchView.QueryTextChangeEventArgs e)
		{
			// Stop then Start restarts the 1.5 s countdown, so a user typing at 0 s and 1 s gets
			// one report at 2.5 s.
			queryTextChangedTimer.Stop();
			queryTextChangedTimer.Start();
			
			// The new text is stored in ColorsFinder before refreshing, since RefreshColorLines
			// passes no filter of its own.
			ColorsFinder.FilterText = e.NewText;			
			
			// The list rebuild is timed and sent as a timing event labelled with the query text.
			DateTime start = DateTime.Now;
			this.RefreshColorLines();
			DateTime end = DateTime.Now;
			
			EasyTracker.Tracker.SendTiming("Colors", (long) (end - start).TotalMilliseconds, "Filter", e.NewText);

			e.Handled = true;
		}

		private void RefreshColorLines()
		{
			searchColorsTable.Adapter = 
				new ColorRowAdapter (this, ColorsFinder.FindColors(this));
		}		
		
		private void ToggleColorVisibility(object sender, int position)
		{
			var listView = (ListView)sender;
			
			// GetChildAt counts only visible rows, so position 7 with first visible row 5 gives
			// child 2.
			var childView = listView.GetChildAt (position - listView.FirstVisiblePosition);					
			
			var imageView = childView.FindViewById<ImageView>(Resource.Id.Visible);			
			
			// Settings rows follow KnownColors.Colors order, so the row position indexes the same
			// color.
			var knownColor = KnownColors.Colors [position];
			knownColor.IsVisible = !knownColor.IsVisible;				
			
			imageView.SetImageResource (knownColor.IsVisible ? Resource.Drawable.eye_open : Resource.Drawable.eye_closed);
			
			// The choice is written to application state under the color type's name, which the OK
			// handler persists.
			Globals.ApplicationState.DisplayColorBrands [knownColor.ColorType.ToString ()] = knownColor.IsVisible;		            
		}
		
		private void settings_okClicked(object sender, DialogClickEventArgs e)
		{						        
			// Pressing OK saves the state locally, sends it to the server on a background task
			// without waiting, then refreshes headers and rows.
			ApplicationStateFactory.SaveApplicationState (this, Globals.ApplicationState);			
			
			Task.Run (() => ApplicationStateFactory.SendApplicationStateToServer (Globals.ApplicationState));

			this.UpdateColorHeaders ();
			this.RefreshColorLines();
		}
	}
}
