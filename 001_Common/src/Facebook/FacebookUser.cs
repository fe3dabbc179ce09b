/*
 * Carries a user's picture URL, name and ID; counting as logged in only needs a non-null ID.
 */
namespace Common.Facebook
{
    public class FacebookUser
    {
        public string PictureURL { get; set; }
        public string Name { get; set; }
        public string ID { get; set; }

        public bool IsLoggedIn
        {
            get { return this.ID != null; }
        }
    }
}
