// Stand-in for Android.App and Android.Content of Mono.Android: contexts, activities run in
// Android's lifecycle order, dialogs, and the host that keeps the activity stack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0
	}

	public class Intent : Java.Lang.Object
	{
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; private set; }
	}

	/// <summary>
	/// Files are opened without locks, as on Android, so a reader left open does not stop a write.
	/// </summary>
	public class Context : Java.Lang.Object
	{
		/// <summary>
		/// The app's private files: ANDROID_FILES_DIR, else a folder named after the app in the
		/// user's local data.
		/// </summary>
		public static string FilesDir
		{
			get
			{
				return Environment.GetEnvironmentVariable("ANDROID_FILES_DIR") ?? Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppResources.App.GetName().Name, "files");
			}
		}

		public AssetManager Assets { get; } = new AssetManager();

		public string[] FileList()
		{
			return Directory.Exists(FilesDir) ? Directory.GetFiles(FilesDir).Select(Path.GetFileName).ToArray() : new string[0];
		}

		public Stream OpenFileInput(string name)
		{
			return new FileStream(Path.Combine(FilesDir, name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}

		public Stream OpenFileOutput(string name, FileCreationMode mode)
		{
			Directory.CreateDirectory(FilesDir);
			return new FileStream(Path.Combine(FilesDir, name), FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }

		public bool MainLauncher { get; set; }

		public string Icon { get; set; }
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}

	public class SuperNotCalledException : Exception
	{
		public SuperNotCalledException(string message) : base(message)
		{
		}
	}

	public class Activity : Context
	{
		private View contentView;
		private bool superCalled;
		private readonly List<WindowFeatures> windowFeatures = new List<WindowFeatures>();

		public string Title
		{
			get { return AppResources.Text(GetType().GetCustomAttribute<ActivityAttribute>()?.Label) ?? GetType().Name; }
		}

		public View ContentView
		{
			get { return contentView; }
		}

		public Menu OptionsMenu { get; internal set; }

		public LayoutInflater LayoutInflater
		{
			get { return new LayoutInflater(this); }
		}

		public MenuInflater MenuInflater
		{
			get { return new MenuInflater(this); }
		}

		protected internal virtual void OnCreate(Bundle savedInstanceState)
		{
			superCalled = true;
		}

		protected internal virtual void OnStart()
		{
			superCalled = true;
		}

		protected internal virtual void OnStop()
		{
			superCalled = true;
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			superCalled = true;
		}

		/// <summary>
		/// Runs a lifecycle step and, as Android does, fails when the override skipped the base call.
		/// </summary>
		internal void Perform(Action step, string name)
		{
			superCalled = false;
			step();
			if (!superCalled)
			{
				throw new SuperNotCalledException("Activity " + GetType().Name + " did not call through to super." + name + "()");
			}
		}

		public virtual bool OnCreateOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			windowFeatures.Add(featureId);
			return true;
		}

		public void SetContentView(int layoutResID)
		{
			contentView = LayoutInflater.Inflate(layoutResID, null);
		}

		public View FindViewById(int id)
		{
			return contentView?.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void StartActivity(Type type)
		{
			Host.StartActivity(type);
		}

		/// <summary>
		/// Runs the action on the phone's UI thread: it waits while the phone carries out a command.
		/// </summary>
		public void RunOnUiThread(Action action)
		{
			lock (Host.UiThread)
			{
				action();
			}
		}
	}

	/// <summary>
	/// The phone's side of the stand-in: the stack of running activities and the open dialog.
	/// </summary>
	public static class Host
	{
		private static readonly List<Activity> stack = new List<Activity>();

		/// <summary>
		/// Held while the phone carries out a command, as the UI thread is busy with it.
		/// </summary>
		public static readonly object UiThread = new object();

		public static Activity Top
		{
			get { return stack.LastOrDefault(); }
		}

		public static Dialog Dialog { get; internal set; }

		/// <summary>
		/// Creates and starts the activity and its options menu, then stops the one it covers.
		/// </summary>
		public static Activity StartActivity(Type type)
		{
			if (stack.Count == 0)
			{
				AppResources.App = type.Assembly;
			}

			var activity = (Activity)Activator.CreateInstance(type);
			Activity covered = Top;
			stack.Add(activity);
			activity.Perform(() => activity.OnCreate(null), "onCreate");
			activity.Perform(activity.OnStart, "onStart");
			activity.OptionsMenu = new Menu();
			activity.OnCreateOptionsMenu(activity.OptionsMenu);
			covered?.Perform(covered.OnStop, "onStop");
			return activity;
		}

		/// <summary>
		/// Closes the open dialog, or finishes the top activity and restarts the one below it.
		/// Returns false when no activity is left.
		/// </summary>
		public static bool Back()
		{
			if (Dialog != null)
			{
				Dialog.Dismiss();
				return true;
			}

			Activity finished = Top;
			stack.Remove(finished);
			Top?.Perform(Top.OnStart, "onStart");
			finished.Perform(finished.OnStop, "onStop");
			return Top != null;
		}

		/// <summary>
		/// Leaves the app: the top activity stops and the stack is emptied.
		/// </summary>
		public static void Quit()
		{
			Dialog = null;
			Top?.Perform(Top.OnStop, "onStop");
			stack.Clear();
		}
	}

	public class Dialog : Java.Lang.Object
	{
		public string Title { get; protected set; }

		public View View { get; protected set; }

		public void Show()
		{
			Host.Dialog = this;
		}

		public void Dismiss()
		{
			if (Host.Dialog == this)
			{
				Host.Dialog = null;
			}
		}

		public void Hide()
		{
			Dismiss();
		}
	}

	public class AlertDialog : Dialog
	{
		public const int ButtonPositive = -1;
		private Button positiveButton;

		public Button GetButton(int whichButton)
		{
			return whichButton == ButtonPositive ? positiveButton : null;
		}

		public class Builder
		{
			private readonly AlertDialog dialog = new AlertDialog();
			private readonly Context context;

			public Builder(Context context)
			{
				this.context = context;
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetView(View view)
			{
				dialog.View = view;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.positiveButton = new Button { Text = text, Context = context };
				dialog.positiveButton.Click += (sender, e) =>
				{
					dialog.Dismiss();
					handler(dialog, new DialogClickEventArgs(ButtonPositive));
				};
				return this;
			}

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public string Message { get; private set; }

		/// <summary>
		/// Shows the dialog, and prints it, since the work it covers ends before the screen is
		/// drawn again.
		/// </summary>
		public static ProgressDialog Show(Context context, string title, string message)
		{
			var dialog = new ProgressDialog { Title = title, Message = message };
			dialog.Show();
			Console.WriteLine("[" + title + ": " + message + "]");
			return dialog;
		}
	}
}
