// Stand-in for the phone: starts the app's MainLauncher activity on the Android stand-in, prints
// the top screen as text and carries out one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Webkit;
using Android.Widget;

public static class Phone
{
	private const string Help = "commands: tap N, type N TEXT, menu ID, ok, back, show, quit";
	private static readonly List<View> shown = new List<View>();

	public static void Main()
	{
		Start();
		Console.WriteLine(Help);
		Console.Write(Screen());
		Run(Console.In);
	}

	/// <summary>
	/// Starts the activity that the app marks as its main launcher.
	/// </summary>
	public static Activity Start()
	{
		Type main = typeof(ScaleModelHelper.MainActivity).Assembly.GetTypes()
			.First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
		return Host.StartActivity(main);
	}

	public static void Run(TextReader commands)
	{
		string line;
		while ((line = commands.ReadLine()) != null)
		{
			lock (Host.UiThread)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 3);
				try
				{
					switch (words[0])
					{
						case "tap":
							Tap(Numbered(words[1]));
							break;
						case "type":
							Type((SearchView)Numbered(words[1]), words.Length > 2 ? words[2] : string.Empty);
							break;
						case "menu":
							Menu(words[1]);
							break;
						case "ok":
							Ok();
							break;
						case "back":
							if (!Host.Back())
							{
								return;
							}
							break;
						case "quit":
							Host.Quit();
							return;
						case "show":
							break;
						default:
							Console.WriteLine(Help);
							continue;
					}
				}
				catch (Exception exception)
				{
					Console.WriteLine("error: " + exception.Message);
				}

				Console.Write(Screen());
			}
		}

		Host.Quit();
	}

	private static View Numbered(string number)
	{
		int index = int.Parse(number) - 1;
		return index >= 0 && index < shown.Count ? shown[index] : throw new ArgumentException("no view " + number + " on the screen");
	}

	/// <summary>
	/// A tap on a list row picks that item; on any other view it clicks it.
	/// </summary>
	public static void Tap(View view)
	{
		var list = view.Parent as AdapterView;
		if (list != null && list.HasOnItemClickListener)
		{
			int position = Enumerable.Range(0, list.ChildCount).First(index => list.GetChildAt(index) == view);
			list.PerformItemClick(view, position, position);
		}
		else
		{
			view.PerformClick();
		}
	}

	/// <summary>
	/// Types the text into the box one key at a time, replacing what it held; no text clears it.
	/// </summary>
	public static void Type(SearchView searchView, string text)
	{
		searchView.SetQuery(string.Empty, false);
		for (int length = 1; length <= text.Length; length++)
		{
			searchView.SetQuery(text.Substring(0, length), false);
		}
	}

	public static void Menu(string idName)
	{
		MenuItem item = Host.Top.OptionsMenu.Items.FirstOrDefault(menuItem => AppResources.TryName("Id", menuItem.ItemId) == idName);
		Host.Top.OnOptionsItemSelected(item ?? throw new ArgumentException("no menu item " + idName));
	}

	public static void Ok()
	{
		var dialog = Host.Dialog as AlertDialog;
		(dialog?.GetButton(AlertDialog.ButtonPositive) ?? throw new InvalidOperationException("no dialog with an OK button")).PerformClick();
	}

	/// <summary>
	/// The top screen: its title, each shown view numbered, the open dialog and the menu.
	/// </summary>
	public static string Screen()
	{
		shown.Clear();
		var screen = new StringBuilder();
		Activity top = Host.Top;
		screen.AppendLine("== " + top.Title + " ==");
		Render(screen, top.ContentView, 1);
		if (Host.Dialog != null)
		{
			screen.AppendLine("-- dialog: " + Host.Dialog.Title);
			Render(screen, Host.Dialog.View, 2);
			Render(screen, (Host.Dialog as AlertDialog)?.GetButton(AlertDialog.ButtonPositive), 2);
		}

		foreach (MenuItem item in top.OptionsMenu.Items)
		{
			screen.AppendLine("-- menu " + AppResources.TryName("Id", item.ItemId) + ": " + item.Title);
			Render(screen, item.ActionView, 2);
		}

		return screen.ToString();
	}

	/// <summary>
	/// Numbers each shown view that can be tapped or shows something; a tappable view carries
	/// what its children show.
	/// </summary>
	private static void Render(StringBuilder screen, View view, int depth)
	{
		// An image view that shows no drawable has no size, so it is not shown.
		if (view == null || view.Visibility != ViewStates.Visible || (view is ImageView && ((ImageView)view).DrawableName == null))
		{
			return;
		}

		var list = view.Parent as AdapterView;
		bool tappable = view.HasOnClickListeners || (list != null && list.HasOnItemClickListener);
		string content = tappable ? string.Join(" | ", Contents(view)) : Content(view);
		if (tappable || content != null)
		{
			shown.Add(view);
			string indent = new string(' ', depth * 2);
			View holder = view.Parent;
			while (holder != null && AppResources.TryName("Id", holder.Id) == null)
			{
				holder = holder.Parent;
			}

			string place = holder != null ? " in " + AppResources.TryName("Id", holder.Id) : string.Empty;
			screen.AppendLine(indent + shown.Count + " " + AppResources.TryName("Id", view.Id) + " " + view.GetType().Name + place + ": "
				+ content.Replace("\n", "\n" + indent + "    "));
			if (tappable)
			{
				return;
			}

			depth++;
		}

		var group = view as ViewGroup;
		for (int index = 0; group != null && index < group.ChildCount; index++)
		{
			Render(screen, group.GetChildAt(index), depth);
		}
	}

	private static IEnumerable<string> Contents(View view)
	{
		var group = view as ViewGroup;
		IEnumerable<View> children = group == null ? new View[0] : Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt);
		return new[] { Content(view) }.Where(content => content != null)
			.Concat(children.Where(child => child.Visibility == ViewStates.Visible).SelectMany(Contents));
	}

	private static string Content(View view)
	{
		var textView = view as TextView;
		if (textView != null && textView.Text.Trim().Length > 0)
		{
			bool links = textView.MovementMethod is LinkMovementMethod && textView.TextFormatted != null;
			return "\"" + textView.Text + "\"" + (links ? string.Concat(textView.TextFormatted.Links.Select(link => "\nlink: " + link.Key + " -> " + link.Value)) : string.Empty);
		}

		var imageView = view as ImageView;
		if (imageView != null && imageView.DrawableName != null)
		{
			return "[" + imageView.DrawableName + "]";
		}

		var webView = view as WebView;
		if (webView != null && webView.Url != null)
		{
			return webView.Data != null ? Html.FromHtml(webView.Data).ToString() : webView.Url;
		}

		var searchView = view as SearchView;
		return searchView != null ? "\"" + searchView.Query + "\"" : null;
	}
}
