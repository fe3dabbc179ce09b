/*
 * Launcher screen: wires the Colors, Definitions and Search buttons and the Facebook login button,
 * loads saved settings into Globals, and shows or hides the logged-in user panel. Colors first
 * loads the catalogue through InitializeColorsTask, then opens SearchColorsActivity from its
 * callback. Login changes flow through FacebookUserInfoChangedCallback and FacebookRequestCallback
 * back into UpdateLoggedInUser.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Xamarin.FacebookBinding.Widget;

using Common.ApplicationState;
using Common.Facebook;

using Com.Google.Analytics.Tracking.Android;

using ScaleModelHelper.Common.Colors;
using ScaleModelHelper.Common.Facebook;
using ScaleModelHelper.Common.Globals;
using ScaleModelHelper.Common.ApplicationState;

using System.Threading.Tasks;

namespace ScaleModelHelper
{
    [Activity(Label = "Scale Model Helper", MainLauncher = true, Icon = "@drawable/hobby_helper_icon")]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Main);

            Button colorsButton = FindViewById<Button>(Resource.Id.Colors);
            Button definitionsButton = FindViewById<Button>(Resource.Id.Definitions);
            Button searchButton = FindViewById<Button>(Resource.Id.Search);

            LoginButton loginButton = FindViewById<LoginButton>(Resource.Id.LoginButton);
            loginButton.SetApplicationId("YOUR_FACEBOOK_APP_ID");
            loginButton.UserInfoChangedCallback = new FacebookUserInfoChangedCallback(this);

            // A new task is built per click because an AsyncTask instance can run only once.
            colorsButton.Click += (sender, e) => (new InitializeColorsTask(this, StartSearchColorsActivity)).Execute();
            definitionsButton.Click += (sender, e) => StartActivity(typeof(DefinitionsActivity));
            searchButton.Click += (sender, e) => StartActivity(typeof(AdvancedSearchActivity));

            RelativeLayout loggedInUserLayout = FindViewById<RelativeLayout>(Resource.Id.LoggedInUser);
            // Hidden until UpdateLoggedInUser receives a user.
            loggedInUserLayout.Visibility = Android.Views.ViewStates.Gone;

            // UpdateLoggedInUser writes into this object, so it has to be loaded before any login
            // result arrives.
            Globals.ApplicationState = ApplicationStateFactory.LoadApplicationState(this);
        }

        protected override void OnActivityResult(
    int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            LoginButton loginButton = FindViewById<LoginButton>(Resource.Id.LoginButton);
            // Passes results from activities the login button launched back to it so it can
            // complete the sign-in.
            loginButton.OnActivityResult(requestCode, (int)resultCode, data);

            base.OnActivityResult(requestCode, resultCode, data);
        }


        void StartSearchColorsActivity()
        {
            StartActivity(typeof(SearchColorsActivity));
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Start and stop are paired with the activity lifecycle for analytics tracking.
            EasyTracker.Instance.ActivityStart(this);
        }
        
        protected override void OnStop()
        {
            base.OnStop();

            EasyTracker.Instance.ActivityStop(this);
        }

        public void UpdateLoggedInUser(FacebookUser facebookUser)
        {
            if (facebookUser != null)
            {
                var loggedInUserLayout = FindViewById<RelativeLayout>(Resource.Id.LoggedInUser);
                loggedInUserLayout.Visibility = Android.Views.ViewStates.Visible;

                var loggedInUserText = loggedInUserLayout.FindViewById<TextView>(Resource.Id.LoggedInUserNameTextView);
                loggedInUserText.Text = facebookUser.Name;

                var loggedInUserImageView = FindViewById<WebView>(Resource.Id.LoggedInUserWebview);
                // SingleColumn layout fits the loaded picture page to the view's width.
                loggedInUserImageView.Settings.SetLayoutAlgorithm(Android.Webkit.WebSettings.LayoutAlgorithm.SingleColumn);
                loggedInUserImageView.LoadUrl(facebookUser.PictureURL);

                ScaleModelHelper.Common.Globals.Globals.ApplicationState.CurrentFacebookUser = facebookUser;

                // The server fetch runs on the thread pool and is not awaited. On success it
                // replaces Globals.ApplicationState, so the user set just above survives only if
                // the server's copy carries it.
                Task.Run( () => { return ApplicationStateFactory.GetApplicationStateFromServer(facebookUser); } );
            }
            else
            {
                var loggedInUserLayout = FindViewById<RelativeLayout>(Resource.Id.LoggedInUser);
                loggedInUserLayout.Visibility = Android.Views.ViewStates.Gone;

                // Logging out resets the settings in memory to the defaults, with every brand
                // visible; nothing is written to the state file here.
                ScaleModelHelper.Common.Globals.Globals.ApplicationState = ApplicationStateFactory.InitializeApplicationState();
            }
        }


    }
}
