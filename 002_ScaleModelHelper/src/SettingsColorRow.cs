/*
 * Lists every known color brand in the settings dialog, one row each, showing the brand name and
 * an open or closed eye for its visibility. Rows are recycled when Android passes back a
 * convertView. The item and item id are both just the position, which the activity uses to index
 * KnownColors.Colors.
 */
using System;

using Android.App;
using Android.Views;
using Android.Graphics;
using Android.Widget;

using ScaleModelHelper.Common;
using ScaleModelHelper.Common.Colors;
using ScaleModelHelper.Extensions;

namespace ScaleModelHelper
{
	class SettingsColorRow : BaseAdapter
	{		
		private Activity context;
		
		public SettingsColorRow(Activity context)
		{
			this.context = context;							
		}
		
		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
		}
		
		public override int Count
		{
			get
			{
				return KnownColors.Colors.Count;
			}
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{						
			View view = null;
			
			KnownColor knownColor = KnownColors.Colors [position];
						
			// A new row is inflated only when there is no view to reuse, and a reused view gets
			// its name and icon overwritten.
			if (convertView == null)	
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.SettingsColorRow, null);
			}
			else
			{
				view = convertView;
			}
			
			var imageView = view.FindViewById<ImageView>(Resource.Id.Visible);									
			var colorNameTextView = view.FindViewById<TextView>(Resource.Id.ColorName);			
			
			colorNameTextView.Text = knownColor.ColorName;
			imageView.SetImageResource (knownColor.IsVisible ? Resource.Drawable.eye_open : Resource.Drawable.eye_closed);
			
			return view;			
		}
	}
}
