// Stand-in for Xamarin.FacebookBinding (the Facebook SDK): no Facebook service is reached. The
// login button signs in the account named by FACEBOOK_USER_ID and FACEBOOK_USER_NAME, and the
// "me" request answers that account's fields.
using System;
using System.Linq;
using System.Text.Json.Nodes;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using Org.Json;

using Xamarin.FacebookBinding.Model;

namespace Xamarin.FacebookBinding.Model
{
	public interface IGraphUser
	{
		string Id { get; }

		string Name { get; }
	}

	public class GraphObject
	{
		public GraphObject(JSONObject innerJSONObject)
		{
			InnerJSONObject = innerJSONObject;
		}

		public JSONObject InnerJSONObject { get; private set; }
	}
}

namespace Xamarin.FacebookBinding
{
	public enum HttpMethod
	{
		Get
	}

	public class Session
	{
		private class GraphUser : IGraphUser
		{
			public string Id { get; set; }

			public string Name { get; set; }
		}

		public Session(string userId, string userName)
		{
			User = new GraphUser { Id = userId, Name = userName };
		}

		public static Session ActiveSession { get; set; }

		public IGraphUser User { get; private set; }
	}

	public class Response
	{
		public Response(GraphObject graphObject)
		{
			GraphObject = graphObject;
		}

		public GraphObject GraphObject { get; private set; }
	}

	public class Request
	{
		private readonly Session session;
		private readonly string graphPath;
		private readonly Bundle parameters;
		private readonly ICallback callback;

		public interface ICallback
		{
			void OnCompleted(Response response);
		}

		public Request(Session session, string graphPath, Bundle parameters, HttpMethod httpMethod, ICallback callback)
		{
			this.session = session;
			this.graphPath = graphPath;
			this.parameters = parameters;
			this.callback = callback;
		}

		/// <summary>
		/// Answers "me" with the requested fields of the session's user (id, name, picture).
		/// </summary>
		public void ExecuteAsync()
		{
			if (graphPath != "me")
			{
				throw new NotSupportedException("The sign-in stand-in answers only \"me\", not " + graphPath);
			}

			var me = new JsonObject();
			foreach (string field in (parameters.GetString("fields") ?? "id,name").Split(','))
			{
				string name = field.Split('.')[0];
				if (name == "id")
				{
					me["id"] = session.User.Id;
				}
				else if (name == "name")
				{
					me["name"] = session.User.Name;
				}
				else if (name == "picture")
				{
					string type = field.Contains("type(") ? field.Split('(', ')')[1] : "normal";
					string url = "https://graph.facebook.com/" + Uri.EscapeDataString(session.User.Id) + "/picture?type=" + type;
					me["picture"] = new JsonObject { ["data"] = new JsonObject { ["url"] = url } };
				}
			}

			callback.OnCompleted(new Response(new GraphObject(new JSONObject(me.ToJsonString()))));
		}
	}
}

namespace Xamarin.FacebookBinding.Widget
{
	/// <summary>
	/// A tap signs the configured account in, or signs out when signed in, and tells the
	/// callback; with no account configured a tap does nothing.
	/// </summary>
	[Register("com/facebook/widget/LoginButton")]
	public class LoginButton : Button
	{
		public LoginButton()
		{
			Text = "Log in with Facebook";
			Click += (sender, e) => Toggle();
		}

		public interface IUserInfoChangedCallback
		{
			void OnUserInfoFetched(IGraphUser user);
		}

		public string ApplicationId { get; private set; }

		public IUserInfoChangedCallback UserInfoChangedCallback { get; set; }

		public void SetApplicationId(string applicationId)
		{
			ApplicationId = applicationId;
		}

		/// <summary>
		/// Sign-in finishes within the tap, so no later result belongs to the session.
		/// </summary>
		public bool OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			return false;
		}

		private void Toggle()
		{
			if (Session.ActiveSession == null)
			{
				string id = Environment.GetEnvironmentVariable("FACEBOOK_USER_ID");
				if (string.IsNullOrEmpty(id))
				{
					return;
				}

				Session.ActiveSession = new Session(id, Environment.GetEnvironmentVariable("FACEBOOK_USER_NAME") ?? id);
				Text = "Log out";
			}
			else
			{
				Session.ActiveSession = null;
				Text = "Log in with Facebook";
			}

			UserInfoChangedCallback?.OnUserInfoFetched(Session.ActiveSession?.User);
		}
	}
}
