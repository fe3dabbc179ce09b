// Stand-in for the Java.Lang and Org.Json parts of Mono.Android, so the app runs off Android.
using System;
using System.Text.Json.Nodes;

namespace Java.Lang
{
	/// <summary>
	/// Base of every Java-side object; like Mono.Android it wraps a boxed primitive handed in
	/// where a Java object is expected.
	/// </summary>
	public class Object
	{
		private readonly object value;

		public Object()
		{
		}

		protected Object(object value)
		{
			this.value = value;
		}

		public static implicit operator Object(int value)
		{
			return new Object(value);
		}

		public static implicit operator Object(bool value)
		{
			return new Object(value);
		}

		public override string ToString()
		{
			return value != null ? value.ToString() : base.ToString();
		}
	}

	public class Long : Object
	{
		public Long(long value) : base(value)
		{
		}
	}
}

namespace Org.Json
{
	public class JSONException : Exception
	{
		public JSONException(string message) : base(message)
		{
		}
	}

	public class JSONObject : Java.Lang.Object
	{
		private readonly JsonObject json;

		public JSONObject(string json)
		{
			this.json = JsonNode.Parse(json) as JsonObject ?? throw new JSONException("Value " + json + " cannot be converted to JSONObject");
		}

		private JSONObject(JsonObject json)
		{
			this.json = json;
		}

		public string GetString(string name)
		{
			return Get(name).ToString();
		}

		public JSONObject GetJSONObject(string name)
		{
			return new JSONObject(Get(name) as JsonObject ?? throw new JSONException("Value at " + name + " is not a JSONObject."));
		}

		private JsonNode Get(string name)
		{
			return json[name] ?? throw new JSONException("No value for " + name);
		}
	}
}
