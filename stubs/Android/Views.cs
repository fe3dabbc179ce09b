// Stand-in for Android.Views and Android.Widget of Mono.Android: a real view tree, inflated from
// the app's own layout and menu files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum WindowFeatures
	{
		ActionBar = 8
	}

	public class InflateException : Exception
	{
		public InflateException(string message) : base(message)
		{
		}
	}

	public class View : Java.Lang.Object
	{
		public int Id { get; set; } = -1;

		public ViewGroup Parent { get; internal set; }

		public ViewStates Visibility { get; set; }

		public Context Context { get; internal set; }

		public string BackgroundName { get; private set; }

		public Color BackgroundColor { get; private set; }

		public event EventHandler Click;

		public bool HasOnClickListeners
		{
			get { return Click != null; }
		}

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		/// <summary>
		/// Searches this view and then its descendants, depth first.
		/// </summary>
		public virtual View FindViewById(int id)
		{
			return Id == id ? this : null;
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void SetBackgroundColor(Color color)
		{
			BackgroundColor = color;
		}

		public void SetBackgroundResource(int resid)
		{
			BackgroundName = AppResources.Drawable(resid);
		}
	}

	public class ViewGroup : View
	{
		private readonly List<View> children = new List<View>();

		public int ChildCount
		{
			get { return children.Count; }
		}

		public View GetChildAt(int index)
		{
			return index >= 0 && index < children.Count ? children[index] : null;
		}

		public void AddView(View child)
		{
			if (child.Parent != null)
			{
				throw new InvalidOperationException("The specified child already has a parent.");
			}

			child.Parent = this;
			children.Add(child);
		}

		public void RemoveViews(int start, int count)
		{
			children.GetRange(start, count).ForEach(child => child.Parent = null);
			children.RemoveRange(start, count);
		}

		public void RemoveAllViews()
		{
			RemoveViews(0, children.Count);
		}

		public override View FindViewById(int id)
		{
			return base.FindViewById(id) ?? children.Select(child => child.FindViewById(id)).FirstOrDefault(found => found != null);
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }

		View ActionView { get; }
	}

	public interface IMenu
	{
		IMenuItem FindItem(int id);
	}

	public class MenuItem : IMenuItem
	{
		public int ItemId { get; internal set; }

		public string Title { get; internal set; }

		public View ActionView { get; internal set; }
	}

	public class Menu : IMenu
	{
		public List<MenuItem> Items { get; } = new List<MenuItem>();

		public IMenuItem FindItem(int id)
		{
			return Items.FirstOrDefault(item => item.ItemId == id);
		}
	}

	public class LayoutInflater
	{
		private readonly Context context;

		internal LayoutInflater(Context context)
		{
			this.context = context;
		}

		/// <summary>
		/// Builds the layout's views; with a root they are added to it and the root is returned.
		/// </summary>
		public View Inflate(int resource, ViewGroup root)
		{
			View view = Build(AppResources.Xml("layout", resource).Root);
			root?.AddView(view);
			return root ?? view;
		}

		private View Build(XElement element)
		{
			// Tags such as merge and include are looked up as view classes and fail here, whereas
			// Android handles them.
			View view = Create(context, element.Name.LocalName);
			foreach (XAttribute attribute in element.Attributes().Where(attribute => attribute.Name.Namespace == AppResources.AndroidNs))
			{
				// Only these four attributes take effect; sizes, margins, colours and the rest are
				// ignored, unlike Android.
				switch (attribute.Name.LocalName)
				{
					case "id":
						view.Id = AppResources.Id("Id", attribute.Value);
						break;
					case "text":
						((TextView)view).Text = AppResources.Text(attribute.Value);
						break;
					case "src":
						((ImageView)view).SetImageResource(AppResources.Id("Drawable", attribute.Value));
						break;
					case "visibility":
						view.Visibility = Enum.Parse<ViewStates>(attribute.Value, true);
						break;
				}
			}

			foreach (XElement child in element.Elements())
			{
				((ViewGroup)view).AddView(Build(child));
			}

			return view;
		}

		internal static View Create(Context context, string className)
		{
			var view = (View)Activator.CreateInstance(AppResources.ViewType(className));
			view.Context = context;
			return view;
		}
	}

	public class MenuInflater
	{
		private readonly Context context;

		internal MenuInflater(Context context)
		{
			this.context = context;
		}

		public void Inflate(int menuRes, IMenu menu)
		{
			// Only top-level items are read, with their id, title and action view class; groups
			// and submenus are skipped, unlike Android.
			foreach (XElement item in AppResources.Xml("menu", menuRes).Root.Elements("item"))
			{
				string actionViewClass = (string)item.Attribute(AppResources.AndroidNs + "actionViewClass");
				((Menu)menu).Items.Add(new MenuItem
				{
					ItemId = AppResources.Id("Id", (string)item.Attribute(AppResources.AndroidNs + "id")),
					Title = AppResources.Text((string)item.Attribute(AppResources.AndroidNs + "title")),
					ActionView = actionViewClass != null ? LayoutInflater.Create(context, actionViewClass) : null
				});
			}
		}
	}
}

namespace Android.Widget
{
	public enum ScrollState
	{
		Idle = 0,
		TouchScroll = 1,
		Fling = 2
	}

	public class LinearLayout : ViewGroup
	{
	}

	public class RelativeLayout : ViewGroup
	{
	}

	public class TextView : View
	{
		private ISpanned textFormatted;

		public string Text { get; set; } = string.Empty;

		public ISpanned TextFormatted
		{
			get { return textFormatted; }
			set
			{
				textFormatted = value;
				Text = value.ToString();
			}
		}

		public IMovementMethod MovementMethod { get; set; }

		public int MinWidth { get; private set; }

		public int MaxWidth { get; private set; }

		public Color TextColor { get; private set; }

		public float TextSizePixels { get; private set; }

		public void SetMinWidth(int minPixels)
		{
			MinWidth = minPixels;
		}

		public void SetMaxWidth(int maxPixels)
		{
			MaxWidth = maxPixels;
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public void SetTextSize(Util.ComplexUnitType unit, float size)
		{
			TextSizePixels = Util.TypedValue.ApplyDimension(unit, size, Content.Res.Resources.System.DisplayMetrics);
		}
	}

	public class Button : TextView
	{
	}

	public class ImageView : View
	{
		/// <summary>
		/// The shown drawable's resource name, or null when it shows none.
		/// </summary>
		public string DrawableName { get; private set; }

		public void SetImageResource(int resId)
		{
			DrawableName = AppResources.Drawable(resId);
		}

		public void SetImageDrawable(Drawable drawable)
		{
			DrawableName = drawable?.GetType().Name;
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public class AdapterView : ViewGroup
	{
		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>
		/// Every row is laid out, so the first one shown is always the first one.
		/// </summary>
		public int FirstVisiblePosition
		{
			get { return 0; }
		}

		public bool HasOnItemClickListener
		{
			get { return ItemClick != null; }
		}

		public bool PerformItemClick(View view, int position, long id)
		{
			// The view and id are dropped: handlers get only the position, while Android's event
			// also gives the parent, the row view and the id.
			ItemClick?.Invoke(this, new ItemClickEventArgs(position));
			return ItemClick != null;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(int position)
			{
				Position = position;
			}

			public int Position { get; private set; }
		}
	}

	public class AbsListView : AdapterView
	{
		private IOnScrollListener scrollListener;

		public interface IOnScrollListener
		{
			void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

			void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
		}

		/// <summary>
		/// As on Android, the listener hears of the rows laid out at once.
		/// </summary>
		public void SetOnScrollListener(IOnScrollListener listener)
		{
			scrollListener = listener;
			scrollListener.OnScroll(this, FirstVisiblePosition, ChildCount, ChildCount);
		}
	}

	public class ListView : AbsListView
	{
		private BaseAdapter adapter;

		/// <summary>
		/// Setting it lays out one row view per item, asked of the adapter in order.
		/// </summary>
		public BaseAdapter Adapter
		{
			get { return adapter; }
			set
			{
				adapter = value;
				RemoveAllViews();
				for (int position = 0; position < adapter.Count; position++)
				{
					// No row is reused and all rows are built at once, where Android builds only
					// those on screen and passes recycled ones back as convertView.
					AddView(adapter.GetView(position, null, this));
				}
			}
		}
	}

	public class SearchView : View
	{
		public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

		public string Query { get; private set; } = string.Empty;

		public bool Iconified { get; set; } = true;

		/// <summary>
		/// Sets the text as typing does, telling the listeners when it changes.
		/// </summary>
		public void SetQuery(string query, bool submit)
		{
			// The submit flag is ignored; on Android, true also submits the query.
			bool changed = query != Query;
			Query = query;
			if (changed)
			{
				QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(query));
			}
		}

		public class QueryTextChangeEventArgs : EventArgs
		{
			public QueryTextChangeEventArgs(string newText)
			{
				NewText = newText;
			}

			public string NewText { get; private set; }

			public bool Handled { get; set; }
		}
	}
}
