/*
 * Reacts to user-info changes from the login button. With an open session and a user, it requests
 * the id, name and large picture asynchronously, and the result goes to FacebookRequestCallback. A
 * null user clears the logged-in user.
 */
using System;

using Android.Graphics;

using Common.ApplicationState;
using Common.Facebook;

using ScaleModelHelper.Common.ApplicationState;
using ScaleModelHelper.Common.Globals;

using Xamarin.FacebookBinding;
using Xamarin.FacebookBinding.Model;
using Xamarin.FacebookBinding.Widget;

namespace ScaleModelHelper.Common.Facebook
{
    public class FacebookUserInfoChangedCallback : Java.Lang.Object, LoginButton.IUserInfoChangedCallback
    {
        private readonly MainActivity activity;

        public FacebookUserInfoChangedCallback(MainActivity activity)
        {
            this.activity = activity;
        }

        #region IUserInfoChangedCallback implementation
        public void OnUserInfoFetched(IGraphUser user)
        {
            // A non-null user without an active session matches neither branch, so nothing
            // happens.
            if (Session.ActiveSession != null && user != null)
            {
                var requestParameters = new Android.OS.Bundle();

                // These fields are exactly the ones FacebookUserFactory reads from the response.
                requestParameters.PutString("fields", "id,name,picture.type(large)");

                var request = new Request(Session.ActiveSession, "me", requestParameters, HttpMethod.Get, new FacebookRequestCallback(this.activity));
                request.ExecuteAsync();
            }
            else if (user == null)
            {
                //Clear logged in user and application state
                this.activity.UpdateLoggedInUser(null);
            }
        }
        #endregion
    }
}
