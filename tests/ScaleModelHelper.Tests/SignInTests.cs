/*
 * Covers sign-in, keeping state on the state server and the paint inventory. Each test runs its
 * own state server on a free loopback port with a folder of its own, and points the app at it
 * through SCALEMODELHELPER_API. Sign-in taps the login button after setting FACEBOOK_USER_ID and
 * FACEBOOK_USER_NAME. Uploads and state loads finish on other threads, so the checks on them poll
 * with Eventually. Dispose ends the app before it closes the server and deletes the server folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;

using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using ScaleModelHelper.Common.Facebook;
using ScaleModelHelper.Common.Globals;

using Xamarin.FacebookBinding;

using Xunit;

namespace ScaleModelHelper.Tests
{
	/// <summary>
	/// Sign-in, the state kept on the web API's replacement at 127.0.0.1, and the inventory.
	/// </summary>
	public class SignInTests : AppTest
	{
		private readonly string serverFolder = Path.Combine(Path.GetTempPath(), "smh-server-" + Guid.NewGuid());
		private readonly HttpListener server;
		private readonly string api;
		private readonly HttpClient client = new HttpClient();

		public SignInTests()
		{
			// Binding port 0 lets the system choose a free port. The port is released straight
			// away so the state server can listen on it.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = StateServer.Start("http://127.0.0.1:" + port + "/", serverFolder);
			// The server answers any path that ends in /applicationstate, so the app's /api part
			// needs no prefix of its own.
			api = "http://127.0.0.1:" + port + "/api";
			Environment.SetEnvironmentVariable("SCALEMODELHELPER_API", api);
		}

		public override void Dispose()
		{
			base.Dispose();
			server.Close();
			Directory.Delete(serverFolder, true);
		}

		private static void SignIn(string id, string name)
		{
			Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", id);
			Environment.SetEnvironmentVariable("FACEBOOK_USER_NAME", name);
			Tap(Resource.Id.LoginButton);
		}

		private string ServerState(string userId)
		{
			// Null means the server held no state for the user and answered 404.
			HttpResponseMessage response = client.GetAsync(api + "/applicationstate?userID=" + userId).Result;
			return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : null;
		}

		[Fact]
		public void SigningInShowsTheUserAndLoadsTheirStateAndSigningOutResetsIt()
		{
			// This state, with FS hidden and one paint kept, is posted before the app starts, so
			// signing in as u1 must load it.
			string saved = "{\"CurrentFacebookUser\":{\"ID\":\"u1\",\"Name\":\"Ann\"},\"DisplayColorBrands\":{\"FS\":false},\"Inventory\":[\"X-7 - Red\"]}";
			client.PostAsync(api + "/applicationstate", new StringContent(saved, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
			Phone.Start();

			// A failed "me" request answers with no graph object and signs no one in.
			new FacebookRequestCallback((MainActivity)Host.Top).OnCompleted(new Response(null));
			Assert.Equal(ViewStates.Gone, View(Resource.Id.LoggedInUser).Visibility);

			SignIn("u1", "Ann");

			Assert.Equal(ViewStates.Visible, View(Resource.Id.LoggedInUser).Visibility);
			Assert.Equal("Ann", ((TextView)View(Resource.Id.LoggedInUserNameTextView)).Text);
			// The picture URL is built from the user id.
			Assert.Contains("/u1/picture", ((WebView)View(Resource.Id.LoggedInUserWebview)).Url);
			Eventually(() => Globals.ApplicationState.Inventory.Contains("X-7 - Red"));
			Assert.False(Globals.ApplicationState.DisplayColorBrands["FS"]);

			// A second tap signs out. The app then hides the user, forgets the inventory and marks
			// no one as logged in.
			Tap(Resource.Id.LoginButton);

			Assert.Equal(ViewStates.Gone, View(Resource.Id.LoggedInUser).Visibility);
			Assert.False(Globals.ApplicationState.CurrentFacebookUser.IsLoggedIn);
			Assert.Empty(Globals.ApplicationState.Inventory);
		}

		[Fact]
		public void TappingAPaintAndItsHeartKeepsItInTheInventoryAcrossStarts()
		{
			Phone.Start();
			SignIn("u2", "Bo");
			Tap(Resource.Id.Colors);
			Func<View> cell = () => Rows()[0].FindViewById(Resource.Id.FS);
			Func<string> heart = () => cell().FindViewById<ImageView>(Resource.Id.ColorCellOptions).DrawableName;

			// Tapping a cell shows an outlined heart, and tapping that heart keeps the paint. The
			// local state file changes at once, while the server copy follows later.
			Phone.Tap(cell().FindViewById(Resource.Id.colorCell));
			Assert.Equal("heart_02", heart());
			Phone.Tap(cell().FindViewById(Resource.Id.ColorCellOptions));

			Assert.Equal("filledHeartRed", heart());
			Assert.Equal("33538 - Insignia Yellow", SavedState().GetProperty("Inventory")[0].GetString());
			Eventually(() => (ServerState("u2") ?? string.Empty).Contains("33538 - Insignia Yellow"));

			Host.Quit();
			OpenColors();
			// After a restart, a kept paint shows a different drawable from the red heart shown
			// just after the tap.
			Assert.Equal("action_favorite_2_ioniconsussandallios_480", heart());

			Phone.Tap(cell().FindViewById(Resource.Id.colorCell));
			Phone.Tap(cell().FindViewById(Resource.Id.ColorCellOptions));
			Assert.Equal("heart_02", heart());
			// Tapping the heart again removes the paint: the local list is empty at once, and the
			// server's copy becomes empty later.
			Assert.Equal(0, SavedState().GetProperty("Inventory").GetArrayLength());
			Eventually(() => ServerState("u2").Contains("\"Inventory\":[]"));
		}

		[Fact]
		public void SettingsOkSendsTheBrandsWhenSignedIn()
		{
			Phone.Start();
			SignIn("u3", "Cy");
			// Waiting until sign-in has set u3 while the server still has nothing for u3 means
			// that any state appearing later comes from the settings OK.
			Eventually(() => ServerState("u3") == null && Globals.ApplicationState.CurrentFacebookUser.ID == "u3");
			Tap(Resource.Id.Colors);

			Phone.Menu("ConfigureColors");
			Phone.Tap(((ListView)Host.Dialog.View).GetChildAt(1));
			Phone.Ok();

			Eventually(() => (ServerState("u3") ?? string.Empty).Contains("\"FS\":false"));
		}

		[Fact]
		public void WithTheServerDownTheAppGoesOnWithItsOwnState()
		{
			// With the server closed before start, sign-in and keeping a paint still work and are
			// saved locally.
			server.Close();
			Phone.Start();

			SignIn("u4", "Di");
			Tap(Resource.Id.Colors);
			View cell = Rows()[0].FindViewById(Resource.Id.FS);
			Phone.Tap(cell.FindViewById(Resource.Id.colorCell));
			Phone.Tap(cell.FindViewById(Resource.Id.ColorCellOptions));

			Assert.Equal("u4", Globals.ApplicationState.CurrentFacebookUser.ID);
			Assert.Equal("33538 - Insignia Yellow", SavedState().GetProperty("Inventory")[0].GetString());
		}
	}
}
