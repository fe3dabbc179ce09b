/*
 * Moves the settings object between a private JSON file named "state", the process-wide
 * Globals.ApplicationState and a web API keyed by Facebook user ID. When no file exists, loading
 * builds the defaults and saves them, so the next launch reads the file. ApplyApplicationState
 * copies the stored per-brand visibility flags onto the shared KnownColors list. The server calls
 * run synchronously and discard any exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

using Android.Content;

using Common.ApplicationState;
using Common.Colors;
using Common.Facebook;

using Newtonsoft.Json;
using ScaleModelHelper.Common.Colors;
using ScaleModelHelper.Common.Globals;

namespace ScaleModelHelper.Common.ApplicationState
{
	class ApplicationStateFactory
	{
		static string applicationStateFilename = "state";

		public static global::Common.ApplicationState.ApplicationState LoadApplicationState(Context context)
		{
			global::Common.ApplicationState.ApplicationState applicationState;

			var files = context.FileList();
			// FileList gives the names of the app's private files.
			if (files.Contains(applicationStateFilename) == true)
			{
				//File exists, load it.
				string json;
				using (var streamReader = new StreamReader(context.OpenFileInput(applicationStateFilename)))
				{
					json = streamReader.ReadToEnd();
				}
				applicationState = JsonConvert.DeserializeObject<global::Common.ApplicationState.ApplicationState>(json);
			}
			else
			{
				applicationState = ApplicationStateFactory.InitializeApplicationState();

				ApplicationStateFactory.SaveApplicationState(context, applicationState);

			}

			return applicationState;
		}

		public static global::Common.ApplicationState.ApplicationState InitializeApplicationState()
		{
			var applicationState = new global::Common.ApplicationState.ApplicationState();

			foreach (var knownColor in KnownColors.Colors)
			{
				// Keys are enum names as text, such as "RGB", which ApplyApplicationState parses
				// back; every brand starts visible.
				applicationState.DisplayColorBrands.Add(knownColor.ColorType.ToString(), true);
			}

			return applicationState;
		}

		public static void SaveApplicationState(Context context, global::Common.ApplicationState.ApplicationState applicationState)
		{
			var json = JsonConvert.SerializeObject(applicationState);

			// Private mode replaces earlier contents, so the file holds only the last saved state.
			using (var streamWriter = new StreamWriter(context.OpenFileOutput(applicationStateFilename, FileCreationMode.Private)))
			{
				streamWriter.Write(json);
			}
		}

		public static void ApplyApplicationState()
		{
			foreach (var kvp in Globals.Globals.ApplicationState.DisplayColorBrands)
			{
				KnownColorEnum result;

				// Keys that name no KnownColorEnum member fail TryParse and are skipped.
				if (Enum.TryParse(kvp.Key, out result))
				{
					KnownColors.Colors.FindByEnum(result).IsVisible = kvp.Value;
				}
			}
		}

		public static global::Common.ApplicationState.ApplicationState GetApplicationStateFromServer(FacebookUser currentFacebookUser)
		{
			global::Common.ApplicationState.ApplicationState applicationState = null;

			if (currentFacebookUser != null)
			{
				WebClient client = new WebClient();
				client.Headers.Add("Content-Type", "application/json;charset=utf-8");

				try
				{
					string responseJson = client.DownloadString(Globals.Globals.APIAddress + "/applicationstate?userID=" + currentFacebookUser.ID);

					applicationState = JsonConvert.DeserializeObject<global::Common.ApplicationState.ApplicationState>(responseJson);
					// On success the global state is replaced as well as returned; on any
					// exception the global stays unchanged and null comes back.
					Globals.Globals.ApplicationState = applicationState;
				}
				catch (Exception)
				{
				}
			}

			return applicationState;
		}

		public static void SendApplicationStateToServer(global::Common.ApplicationState.ApplicationState applicationState)
		{
			if (applicationState.CurrentFacebookUser.IsLoggedIn == true)
			{
				WebClient client = new WebClient();

				string json;
				// The lock guards serialization only against other code that locks this same
				// object while changing it.
				lock (applicationState)
				{
					json = JsonConvert.SerializeObject(applicationState);
				}

				client.Headers.Add("Content-Type", "application/json;charset=utf-8");

				try
				{
					client.UploadString(Globals.Globals.APIAddress + "/applicationstate", "POST", json);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
