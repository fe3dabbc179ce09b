/*
 * Binds a list of color lines to an Android list view. Each row has an optional RGB column and one
 * cell container per paint brand, with one tappable cell for each matching color. GetView reuses
 * or inflates a row, then SetupColorCell either hides a brand switched off in the known-color
 * settings or calls FillColorCell. FillColorCell sizes the container to the color count and fills
 * each child. The click handlers read a cell's display text, toggle it in the shared inventory,
 * save and upload that state, and track one selected cell so its heart can be restored later.
 */
namespace ScaleModelHelper
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using global::Common.Colors;
    using global::Common.Colors.SpecificColors;
    using global::Common.Facebook;
    using Common.Globals;
    using Extensions;
    using Java.Lang;
    using Math = System.Math;

    // Based on http://developer.xamarin.com/recipes/android/controls/listview/list_-_add_images_and_text/
    internal class ColorRowAdapter : BaseAdapter
    {
        /// <summary>
        /// The rows to display. The adapter keeps this reference and indexes into it on every
        /// GetView call.
        /// </summary>
        private readonly List<ColorLine> colorLines;

        /// <summary>
        /// Row count reported to the list view. It is captured once in the constructor, so later
        /// changes to colorLines are not reflected unless this field is set again.
        /// </summary>
        public int count;

        /// <summary>
        /// Activity whose LayoutInflater builds the row and cell views. It is also passed to
        /// SaveApplicationState.
        /// </summary>
        private Activity context;

        /// <summary>
        /// Refers to the most recent placeholder cell that FillColorCell created for a brand with
        /// no colors. Each new placeholder replaces the reference.
        /// </summary>
        private View emptyColorCellView;

        /// <summary>
        /// Pixel width used as both the minimum and maximum width of every color name text view, so
        /// cells line up from row to row.
        /// </summary>
        private int colorNameCellWidthPixels;

        // To avoid having to re-query the DB to check if we've started following a given mix, we just keep track of the state for the last clicked cell
        private ColorCellOptions lastSelectedColorCell;

        /// <summary>
        /// Snapshot of the selected cell's heart icon and of whether its color was in the inventory
        /// when it was selected. ResetLastSelectedColorCellOptions uses the flag to redraw the
        /// icon's resting look without checking the inventory again.
        /// </summary>
        private class ColorCellOptions
        {
            public ColorCellOptions( View colorCellWrapper )
            {
                this.View = colorCellWrapper;
            }

            public View View { get; set; }

            public bool IsInInventory { get; set; }
        }

        /// <summary>
        /// ApplyDimension with Dip multiplies by the system display density. For example, 250 dip
        /// becomes 500 pixels at density 2.0. Count is fixed here from the list's size at
        /// construction time.
        /// </summary>
        public ColorRowAdapter(Activity context, List<ColorLine> colorLines)
        {
            this.context = context;
            this.colorLines = colorLines;

            this.count = colorLines.Count;

            // Needs to be big enough to display three lines of the longest color name tested so far
            this.colorNameCellWidthPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 250, Android.Content.Res.Resources.System.DisplayMetrics);
        }

        public override int Count
        {
            get
            {
                return this.count;
            }
        }

        /// <summary>
        /// Returns the position itself rather than a color line; the int converts implicitly to a
        /// Java object. Callers that need the data must index the list with that number.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        /// <summary>
        /// The item id is also just the position, so ids are not stable when rows are reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Builds the view for one row. For a position inside the list, it reuses convertView or
        /// inflates a new ColorLine layout, and isNewView records which. It then sets the row
        /// background, the RGB column and each brand container in turn. A position past the end of
        /// the list occurs only when count exceeds colorLines.Count; that position gets a freshly
        /// inflated layout with no data bound.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view;
            if( position < this.colorLines.Count )
            {
                bool isNewView = false;
                ColorLine colorLine = this.colorLines[position];
                if( convertView == null )
                {
                    view = this.context.LayoutInflater.Inflate(Resource.Layout.ColorLine, null);
                    isNewView = true;
                }
                else
                {
                    view = convertView;
                }

                var colorLineWrapper = view.FindViewById<LinearLayout>(Resource.Id.colorLineWrapper);
                // The background is set on every call, not just for new views. Otherwise a
                // recycled row would keep the selected or unselected look of the row it showed
                // before.
                colorLineWrapper.SetBackgroundResource(colorLine.IsSelected ? Resource.Drawable.selectedColorLine : Resource.Drawable.colorLine);

                var firstColumn = colorLineWrapper.FindViewById<TextView>(Resource.Id.FirstColumn);
                // The RGB column is shown only when the RGB entry in the known colors is visible.
                // Its text is the row color as six uppercase hex digits; for example, R=255,
                // G=128, B=0 gives FF8000.
                if (Common.Colors.KnownColors.Colors.FindByEnum(KnownColorEnum.RGB).IsVisible)
                {
                    firstColumn.SetBackgroundColor( colorLine.Color.ToAndroidColor() );
                    firstColumn.Text = string.Format("{0:X2}{1:X2}{2:X2}", colorLine.Color.R, colorLine.Color.G, colorLine.Color.B);
                    firstColumn.Visibility = ViewStates.Visible;
                }
                else
                {
                    firstColumn.Visibility = ViewStates.Gone;
                }

                // A line holds at most one FS color, in FsColor. It is wrapped in a list, which is
                // empty when FsColor is null, to fit SetupColorCell's list parameter.
                var colorsForLine = new List<BaseColor>();

                if (colorLine.FsColor != null)
                {
                    colorsForLine.Add(colorLine.FsColor);
                }

                this.SetupColorCell( colorLineWrapper, Resource.Id.FS, colorsForLine, colorLine.Color.ToAndroidColor(), KnownColorEnum.FS, isNewView );

                // ConvertAll<BaseColor> with an identity lambda builds a new List<BaseColor> from the
                // brand-typed list, because List<T> cannot be passed as List<BaseColor> directly.
                this.SetupColorCell( colorLineWrapper, Resource.Id.RAL, colorLine.RalColors.ConvertAll<BaseColor>( (RALColor color) => color ), colorLine.Color.ToAndroidColor(), KnownColorEnum.RAL, isNewView );
                // Each remaining brand uses the same call with its own container id, color list
                // and visibility key. Each call touches only its own container, so their order
                // does not change the result.
                this.SetupColorCell( colorLineWrapper, Resource.Id.Humbrol, colorLine.HumbrolColors.ConvertAll<BaseColor>( (HumbrolColor color) => color ), colorLine.Color.ToAndroidColor(), KnownColorEnum.Humbrol, isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.Revell,
                    colorLine.RevellColors.ConvertAll<BaseColor>( (RevellColor color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.Revell,
                    isNewView );
                this.SetupColorCell( colorLineWrapper, Resource.Id.Tamiya, colorLine.TamiyaColors.ConvertAll<BaseColor>( (TamiyaColor color) => color ), colorLine.Color.ToAndroidColor(), KnownColorEnum.Tamiya, isNewView );
                this.SetupColorCell( colorLineWrapper, Resource.Id.RLM, colorLine.RLMColors.ConvertAll<BaseColor>( (RLMColor color) => color ), colorLine.Color.ToAndroidColor(), KnownColorEnum.RLM, isNewView );
                this.SetupColorCell( colorLineWrapper, Resource.Id.Vallejo, colorLine.VallejoColors.ConvertAll<BaseColor>( (VallejoColor color) => color ), colorLine.Color.ToAndroidColor(), KnownColorEnum.Vallejo, isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.Testors,
                    colorLine.TestorsColors.ConvertAll<BaseColor>( (TestorsColor color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.Testors,
                    isNewView );
                this.SetupColorCell( colorLineWrapper, Resource.Id.ANA, colorLine.ANAColors.ConvertAll<BaseColor>( (ANAColor color) => color ), colorLine.Color.ToAndroidColor(), KnownColorEnum.ANA, isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.Citadel,
                    colorLine.CitadelColors.ConvertAll<BaseColor>( (CitadelColor color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.Citadel,
                    isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.BS,
                    colorLine.BSColors.ConvertAll<BaseColor>( (BSColor color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.BS,
                    isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.Reaper,
                    colorLine.ReaperColors.ConvertAll<BaseColor>( (ReaperColor color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.Reaper,
                    isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.Gunze,
                    colorLine.GunzeColors.ConvertAll<BaseColor>( (GunzeColor color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.Gunze,
                    isNewView );
                this.SetupColorCell(
                    colorLineWrapper,
                    Resource.Id.P3,
                    colorLine.P3Colors.ConvertAll<BaseColor>( (P3Color color) => color ),
                    colorLine.Color.ToAndroidColor(),
                    KnownColorEnum.P3,
                    isNewView );
            }
            else
            {
                // Placeholder for positions beyond the list. A new view is inflated every time,
                // convertView is ignored and nothing is bound to it.
                view = this.context.LayoutInflater.Inflate(Resource.Layout.ColorLine, null);
            }

            return view;
        }

        /// <summary>
        /// Finds the brand's container inside the row. If the brand is visible in the known-color
        /// settings, the container is filled and shown; otherwise it is set to Gone so it takes no
        /// space. A hidden container is not refilled, so it keeps whatever children the last row
        /// using this view left there until the brand is shown again.
        /// </summary>
        private void SetupColorCell(
            View colorCellLine,
            int colorCellID,
            List<BaseColor> colors,
            Android.Graphics.Color rowColor,
            KnownColorEnum knownColor,
            bool isNewView)
        {
            var colorCellContainer = colorCellLine.FindViewById<LinearLayout>(colorCellID);
            if (Common.Colors.KnownColors.Colors.FindByEnum(knownColor).IsVisible)
            {
                this.FillColorCell(colorCellContainer, colors, rowColor);
                colorCellContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                colorCellContainer.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Gives the container exactly one child per color, then binds each child. For example, a
        /// reused container with 3 children and a line with 1 color drops children 1 and 2; an
        /// empty container and 2 colors inflates 2 ColorCell views. An empty list removes every
        /// child here, and the block at the end then adds one blank cell, which a later call reuses
        /// as an ordinary cell.
        /// </summary>
        private void FillColorCell( LinearLayout colorCellContainer, List<BaseColor> lineColors, Android.Graphics.Color rowColor )
        {
            // Remove any views that are unused if there were views there before
            if( colorCellContainer.ChildCount > lineColors.Count )
            {
                // RemoveViews takes a start index and a count, so this keeps the first
                // lineColors.Count children and removes the rest.
                colorCellContainer.RemoveViews( lineColors.Count, colorCellContainer.ChildCount - lineColors.Count );
            }

            // Add new views if the new layout is bigger than the previous, if there is a relevant way for us to optimize by recycling existing views, it's probably worth doing
            else if( colorCellContainer.ChildCount < lineColors.Count )
            {
                int viewsToAdd = lineColors.Count - colorCellContainer.ChildCount;
                for( int viewToAddIndex = 0; viewToAddIndex < viewsToAdd; viewToAddIndex++ )
                {
                    var newInflatedView = this.context.LayoutInflater.Inflate(Resource.Layout.ColorCell, null);
                    colorCellContainer.AddView( newInflatedView );
                }
            }

            // Now, colorCellContainer is the right size, so we just need to populate it like usual....
            foreach(View childView in colorCellContainer.Children())
            {
                var colorCellWrapper = (RelativeLayout)childView;
                foreach( View colorCellChildView in colorCellWrapper.Children() )
                {
                    // Add click event if it's the wrapper that contains the color name
                    if (colorCellChildView.Id == Resource.Id.colorCell)
                    {
                        // Removing the handler before adding it keeps exactly one handler per
                        // view. A recycled view passes through here on every bind, and without the
                        // removal each bind would add another copy, so one tap would run the
                        // handler several times.
                        colorCellChildView.Click -= this.ColorCellClick;
                        colorCellChildView.Click += this.ColorCellClick;
                    }

                    // We use ColorCellOptions
                    if (colorCellChildView.Id == Resource.Id.ColorCellOptions)
                    {
                        colorCellChildView.Click -= this.ColorCellOptionsClick;
                        colorCellChildView.Click += this.ColorCellOptionsClick;
                    }
                }
            }

            // Loop over the colorCellContainer once to set up all the the views that are inside
            bool atLeastOneColorPresent = false;
            {
                // index walks the children in step with lineColors. The resizing above ensures a
                // child exists for every color.
                int index = 0;
                foreach (BaseColor lineColor in lineColors)
                {
                    View currentChildView = colorCellContainer.GetChildAt( index );
                    View colorCell = currentChildView.FindViewById<LinearLayout>(Resource.Id.colorCell);

                    // If the color exists, use the RGB, otherwise use the same value as the row color
                    Android.Graphics.Color backgroundColor = lineColor.HasSpecificRGB ? lineColor.Color.ToAndroidColor() : rowColor;
                    // Inverted luma with 0.299, 0.587 and 0.114 weights picks readable text. White
                    // gives 1 - 255/255 = 0, so the text is black. Pure red (255,0,0) gives 1 -
                    // 0.299 = 0.701, so the text is white. The switch happens where the weighted
                    // brightness is half of 255.
                    double lumaR = 1 - ( ( 0.299 * backgroundColor.R ) + ( 0.587 * backgroundColor.G ) + ( 0.114 * backgroundColor.B ) ) / 255;

                    Android.Graphics.Color foregroundColor = lumaR < 0.5 ? Android.Graphics.Color.Black : Android.Graphics.Color.White;
                    colorCell.SetBackgroundColor( backgroundColor );
                    var textCellV = colorCell.FindViewById<TextView>(Resource.Id.ColorCell_TextV);
                    // Setting the minimum and maximum to the same pixel value fixes the name
                    // width, so long names wrap instead of widening the cell.
                    textCellV.SetMinWidth( this.colorNameCellWidthPixels );
                    textCellV.SetMaxWidth( this.colorNameCellWidthPixels );
                    textCellV.Text = lineColor.DisplayText;
                    textCellV.SetTextColor( foregroundColor );

                    var attributesTextView = colorCell.FindViewById<TextView>(Resource.Id.ColorAttributes);
                    attributesTextView.Text = lineColor.ColorAttributesText.ToString();
                    attributesTextView.SetTextSize( ComplexUnitType.Sp, 10 );
                    attributesTextView.SetTextColor( foregroundColor );
                    if( !string.IsNullOrEmpty( lineColor.Serie ) )
                    {
                        var seriesCellTextView = colorCell.FindViewById<TextView>(Resource.Id.SeriesCell_TextView);
                        seriesCellTextView.Text = lineColor.Serie;
                        seriesCellTextView.SetTextSize( ComplexUnitType.Sp, 10 );
                        seriesCellTextView.SetTextColor( foregroundColor );
                    }
                    else
                    {
                        // Clears the series text so a recycled cell does not show the series of
                        // the color it showed before.
                        colorCell.FindViewById<TextView>(Resource.Id.SeriesCell_TextView).Text = string.Empty;
                    }

                    var colorCellOptionsHeart = currentChildView.FindViewById<ImageView>(Resource.Id.ColorCellOptions);
                    // The heart is shown only to a logged-in user. Its image is still set below,
                    // so the icon is already correct if it becomes visible.
                    FacebookUser currentUser = Globals.ApplicationState.CurrentFacebookUser;
                    if( !currentUser.IsLoggedIn )
                    {
                        colorCellOptionsHeart.Visibility = Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        colorCellOptionsHeart.Visibility = Android.Views.ViewStates.Visible;
                    }

                    // Inventory entries are color display texts, so membership is checked with the
                    // same string shown in the cell. This sets the resting look; the red filled
                    // heart and the outline heart appear only on the selected cell.
                    if( Globals.ApplicationState.Inventory.Contains( lineColor.DisplayText ) )
                    {
                        colorCellOptionsHeart.SetImageResource( Resource.Drawable.action_favorite_2_ioniconsussandallios_480 );
                    }

                    // Nothing, don't show anything for now, need to have some sort of "Dude, please sign up" image
                    else
                    {
                        colorCellOptionsHeart.SetImageDrawable( null );
                    }

                    index++;
                    atLeastOneColorPresent = true;
                }

                // If there are no colors for the given color line, add a blank color cell
                if( !atLeastOneColorPresent )
                {
                    // Clears any leftover children before adding the single blank cell, so the
                    // container ends with exactly one child.
                    colorCellContainer.RemoveAllViews();

                    this.emptyColorCellView = this.context.LayoutInflater.Inflate(Resource.Layout.ColorCell, null);
                    var textView = this.emptyColorCellView.FindViewById<TextView>(Resource.Id.ColorCell_TextV);

                    // Empty text, just needs to have some size so it looks about right
                    textView.Text = new string( ' ', 15 );

                    textView.SetMinWidth( this.colorNameCellWidthPixels );
                    textView.SetMaxWidth( this.colorNameCellWidthPixels );

                    colorCellContainer.AddView( this.emptyColorCellView );
                }
            }
        }

        /// <summary>
        /// Toggles the tapped color in the inventory. The display text is found by going from the
        /// heart's parent to the colorCell and its name view, so the heart and the colorCell must
        /// share a parent in the ColorCell layout. The handler resets the previous selection,
        /// changes the inventory under the lock, and saves the state locally. It then sends the
        /// state to the server on a pool thread so the UI thread does not wait. Last, the tapped
        /// cell becomes the selection, and its icon matches the inventory's new state.
        /// </summary>
        private void ColorCellOptionsClick(object sender, System.EventArgs e)
        {
            var colorCellOptionsClickedView = (ImageView)sender;
            var colorCellDisplayTextView = ((View)colorCellOptionsClickedView.Parent).FindViewById<LinearLayout>(Resource.Id.colorCell).FindViewById<TextView>(Resource.Id.ColorCell_TextV);

            string colorDisplayText = colorCellDisplayTextView.Text;

            // The reset runs before the toggle. If the same cell is tapped twice, its old icon is
            // restored first and then immediately redrawn for the new state.
            this.ResetLastSelectedColorCellOptions();

            if( Globals.ApplicationState.Inventory.Contains( colorDisplayText ) )
            {
                colorCellOptionsClickedView.SetImageResource( Resource.Drawable.heart_02 );
                // Locked so a send still serialising on the pool thread never sees the list change.
                lock (Globals.ApplicationState)
                {
                    Globals.ApplicationState.Inventory.Remove(colorDisplayText);
                }
                // The state is saved on the UI thread before the upload is queued, so the local
                // copy already holds the change when the send starts.
                Common.ApplicationState.ApplicationStateFactory.SaveApplicationState(this.context, Globals.ApplicationState);
                System.Threading.Tasks.Task.Run(() =>
                                                  {
                                                  Common.ApplicationState.ApplicationStateFactory.SendApplicationStateToServer(Globals.ApplicationState);
                                                  });
            }
            else
            {
                colorCellOptionsClickedView.SetImageResource( Resource.Drawable.filledHeartRed );
                lock (Globals.ApplicationState)
                {
                    Globals.ApplicationState.Inventory.Add( colorDisplayText );
                }
                Common.ApplicationState.ApplicationStateFactory.SaveApplicationState(this.context, Globals.ApplicationState);
                System.Threading.Tasks.Task.Run(() =>
                                                {
                                                    Common.ApplicationState.ApplicationStateFactory.SendApplicationStateToServer(Globals.ApplicationState);
                                                });
            }

            this.SetLastSelectedColorCellOptions( colorCellDisplayTextView.Text, colorCellOptionsClickedView );
        }

        /// <summary>
        /// Selection happens only for a logged-in user. The sender is the colorCell view itself,
        /// and FindViewById on a view returns that view when its own id matches, so the text lookup
        /// can start from the sender. The heart is found through the shared parent, as in
        /// ColorCellOptionsClick.
        /// </summary>
        private void ColorCellClick(object sender, System.EventArgs eventArgs)
        {
            if (Globals.ApplicationState.CurrentFacebookUser.IsLoggedIn)
            {
                this.ResetLastSelectedColorCellOptions();
                var colorCell = (View)sender;
                var colorCellOptionsClicked = ((View)colorCell.Parent).FindViewById<ImageView>(Resource.Id.ColorCellOptions);
                var colorCellDisplayTextView = colorCell.FindViewById<LinearLayout>(Resource.Id.colorCell).FindViewById<TextView>(Resource.Id.ColorCell_TextV);
                this.SetLastSelectedColorCellOptions( colorCellDisplayTextView.Text, colorCellOptionsClicked );
            }
        }

        /// <summary>
        /// Records the tapped heart as the selection and shows the selected look: a red filled
        /// heart when the color is in the inventory, an outline heart otherwise. The stored flag
        /// lets a later reset restore the matching resting look without another lookup.
        /// </summary>
        private void SetLastSelectedColorCellOptions( string displayText, ImageView colorCellOptions )
        {
            this.lastSelectedColorCell = new ColorCellOptions( colorCellOptions );
            if( Globals.ApplicationState.Inventory.Contains( displayText ) )
            {
                colorCellOptions.SetImageResource( Resource.Drawable.filledHeartRed );
                this.lastSelectedColorCell.IsInInventory = true;
            }
            else
            {
                colorCellOptions.SetImageResource( Resource.Drawable.heart_02 );
                this.lastSelectedColorCell.IsInInventory = false;
            }
        }

        /// <summary>
        /// Restores the previous selection's heart to its resting look: the favorite icon if its
        /// color was in the inventory when it was selected, and no image otherwise. It does nothing
        /// before the first selection. The icon is looked up by id under the stored view's parent.
        /// </summary>
        private void ResetLastSelectedColorCellOptions()
        {
            if( this.lastSelectedColorCell != null )
            {
                var lastSelectedColorCellOptions = ( ( View )this.lastSelectedColorCell.View.Parent ).FindViewById<ImageView>( Resource.Id.ColorCellOptions );
                if( this.lastSelectedColorCell.IsInInventory )
                {
                    lastSelectedColorCellOptions.SetImageResource( Resource.Drawable.action_favorite_2_ioniconsussandallios_480 );
                }
                else
                {
                    lastSelectedColorCellOptions.SetImageDrawable( null );
                }
            }
        }
    }
}
