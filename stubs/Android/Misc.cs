// Stand-in for Android.Graphics, Android.OS, Android.Text and Android.Webkit of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Graphics
{
	public struct Color
	{
		public Color(int r, int g, int b)
		{
			A = 255;
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
		}

		public byte A { get; private set; }

		public byte R { get; private set; }

		public byte G { get; private set; }

		public byte B { get; private set; }

		public static Color Black
		{
			get { return new Color(0, 0, 0); }
		}

		public static Color White
		{
			get { return new Color(255, 255, 255); }
		}
	}
}

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public void PutString(string key, string value)
		{
			strings[key] = value;
		}

		public string GetString(string key)
		{
			string value;
			return strings.TryGetValue(key, out value) ? value : null;
		}
	}

	/// <summary>
	/// Runs its steps in order on the calling thread: pre, background, then post.
	/// </summary>
	public abstract class AsyncTask : Java.Lang.Object
	{
		public enum Status
		{
			Pending,
			Running,
			Finished
		}

		public Status CurrentStatus { get; private set; }

		protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);

		protected virtual void OnPreExecute()
		{
			// Status changes only when an override calls this base method, whereas Android sets
			// Running and Finished itself whatever the override does, so here a task whose
			// overrides skip the base call stays Pending and can run again.
			CurrentStatus = Status.Running;
		}

		protected virtual void OnPostExecute(Java.Lang.Object result)
		{
			CurrentStatus = Status.Finished;
		}

		public AsyncTask Execute(params Java.Lang.Object[] @params)
		{
			if (CurrentStatus != Status.Pending)
			{
				throw new InvalidOperationException("Cannot execute task: the task is already " + CurrentStatus.ToString().ToLower() + ".");
			}

			OnPreExecute();
			OnPostExecute(DoInBackground(@params));
			return this;
		}
	}
}

namespace Android.Text
{
	/// <summary>
	/// Text made from HTML: its plain text and the links it holds, as (text, address) pairs.
	/// </summary>
	public interface ISpanned
	{
		IList<KeyValuePair<string, string>> Links { get; }
	}

	public static class Html
	{
		private class Spanned : ISpanned
		{
			public string Text { get; set; }

			public IList<KeyValuePair<string, string>> Links { get; set; }

			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// Drops styles and tags, breaks lines after blocks and keeps each link's address.
		/// </summary>
		public static ISpanned FromHtml(string source)
		{
			string html = Regex.Replace(source, "<style.*?</style>", string.Empty, RegexOptions.Singleline);
			// Only anchors written exactly as <a href="..."> become links; Android also takes
			// anchors with other attributes or single-quoted addresses.
			var links = Regex.Matches(html, "<a href=\"([^\"]*)\">(.*?)</a>", RegexOptions.Singleline)
				.Select(link => new KeyValuePair<string, string>(WebUtility.HtmlDecode(link.Groups[2].Value), link.Groups[1].Value)).ToList();
			html = Regex.Replace(html, "</(h[1-6]|div|p|tr)>|<br ?/?>", "\n");
			html = Regex.Replace(html, "</td>", " ");
			string text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));
			var lines = text.Split('\n').Select(line => Regex.Replace(line, @"\s+", " ").Trim()).Where(line => line.Length > 0);
			return new Spanned { Text = string.Join("\n", lines), Links = links };
		}
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod
	{
	}

	/// <summary>
	/// Makes the links of a text view's text followable.
	/// </summary>
	public class LinkMovementMethod : IMovementMethod
	{
		private static readonly LinkMovementMethod instance = new LinkMovementMethod();

		public static LinkMovementMethod Instance
		{
			get { return instance; }
		}
	}
}

namespace Android.Webkit
{
	public class WebSettings
	{
		public enum LayoutAlgorithm
		{
			Normal,
			SingleColumn,
			NarrowColumns
		}

		public LayoutAlgorithm Algorithm { get; private set; }

		public void SetLayoutAlgorithm(LayoutAlgorithm algorithm)
		{
			Algorithm = algorithm;
		}
	}

	/// <summary>
	/// Keeps the address or the page it was given; nothing is fetched.
	/// </summary>
	public class WebView : Views.View
	{
		public WebSettings Settings { get; } = new WebSettings();

		public string Url { get; private set; }

		public string Data { get; private set; }

		public void LoadUrl(string url)
		{
			Url = url;
			Data = null;
		}

		public void LoadData(string data, string mimeType, string encoding)
		{
			Url = "data:" + mimeType + ";charset=" + encoding;
			Data = data;
		}
	}
}
