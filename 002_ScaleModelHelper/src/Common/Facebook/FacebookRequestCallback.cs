/*
 * Receives the response to the Graph "me" request, turns its JSON into a FacebookUser and hands it
 * to MainActivity to show and record.
 */
using Common.Facebook;

using Org.Json;

using Xamarin.FacebookBinding;

namespace ScaleModelHelper.Common.Facebook
{
    public class FacebookRequestCallback : Java.Lang.Object, Request.ICallback
    {
        private readonly MainActivity activity;

        public FacebookRequestCallback(MainActivity activity)
        {
            this.activity = activity;
        }

        #region ICallback implementation

        public void OnCompleted(Response response)
        {
            // A failed request (network error, expired session) answers with no graph object.
            if (response.GraphObject == null)
            {
                return;
            }

            // The picture URL is read from picture.data.url, which FacebookUserFactory expects to
            // be present.
            FacebookUser facebookUser = FacebookUserFactory.CreateFacebookUser(response.GraphObject.InnerJSONObject);

            this.activity.UpdateLoggedInUser(facebookUser);
        }

        #endregion
    }
}
