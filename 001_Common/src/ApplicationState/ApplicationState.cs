/*
 * Keeps the current Facebook user, a string-keyed map of booleans and a string list together as
 * one mutable state object.
 */
using System.Collections.Generic;

using Common.Facebook;

namespace Common.ApplicationState
{
	public class ApplicationState
	{
		public FacebookUser CurrentFacebookUser { get; set; }

		public Dictionary<string, bool> DisplayColorBrands { get; set; }

		public List<string> Inventory { get; set; }

		/// <summary>
		/// Every member starts non-null and empty, so callers can add entries without null checks.
		/// </summary>
		public ApplicationState()
		{
			CurrentFacebookUser = new FacebookUser();
			DisplayColorBrands = new Dictionary<string, bool>();
			Inventory = new List<string>();
		}
		
	}
}
