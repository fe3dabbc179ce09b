/*
 * Loads the color catalogue on a background thread behind a modal progress dialog, then calls the
 * supplied callback on the UI thread. OnPreExecute shows the dialog, DoInBackground loads, and
 * OnPostExecute dismisses the dialog and invokes the callback.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;

using Common.Colors;
using Common.Colors.Filters;

using ScaleModelHelper.Common.XML;

namespace ScaleModelHelper.Common.Colors
{
	class InitializeColorsTask : AsyncTask
	{
		ProgressDialog progressDialog;
		Context context;
		readonly Action operationComplete;

		public InitializeColorsTask(Context context, Action operationComplete)
		{
			this.context = context;
			this.operationComplete = operationComplete;
		}

		/// <summary>
		/// Runs on a worker thread, so it must not touch views; ColorsFinder loads only on the
		/// first run.
		/// </summary>
		protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
		{
			//Load up all colors if not already loaded.
			ColorsFinder.InitializeColors(this.context);

			return true;
		}

		protected override void OnPreExecute()
		{
			base.OnPreExecute();

			progressDialog = ProgressDialog.Show(context, "Loading colors", "Please wait...");
		}

		protected override void OnPostExecute(Java.Lang.Object result)
		{
			base.OnPostExecute(result);

			progressDialog.Dismiss();

			operationComplete();
		}
	}
}
