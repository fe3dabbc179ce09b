/*
 * Builds a FacebookUser from the name, id and nested picture.data.url fields; Org.Json getters
 * throw JSONException when any of them is missing.
 */
using Common.Facebook;

using Org.Json;

namespace ScaleModelHelper.Common.Facebook
{
    public static class FacebookUserFactory
    {
        public static FacebookUser CreateFacebookUser(JSONObject jsonObject)
        {
            return new FacebookUser() 
            {
                Name = jsonObject.GetString("name"),
                ID = jsonObject.GetString("id"),
                PictureURL = jsonObject.GetJSONObject("picture").GetJSONObject("data").GetString("url")
            };
        }
    }
}
