// Replacement for the app's web API: GET applicationstate?userID= answers the state last posted
// for that user (404 when none); POST applicationstate keeps the posted state under its
// CurrentFacebookUser.ID. Each state is a file in the data folder.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Keeps one JSON file per user in a folder and answers over HTTP on a background thread until the
/// listener is closed: GET reads the file for the userID query value, and POST stores the body
/// under its string CurrentFacebookUser.ID or answers 400 when it has none.
/// </summary>
public static class StateServer
{
	/// <summary>
	/// Arguments: the address to listen on (http://127.0.0.1:5080/) and the data folder.
	/// </summary>
	public static void Main(string[] args)
	{
		string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
		string folder = args.Length > 1 ? args[1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScaleModelHelper", "server");
		Start(prefix, folder);
		Console.WriteLine("state server: listening on " + prefix);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(string prefix, string folder)
	{
		Directory.CreateDirectory(folder);
		var listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try
				{
					Answer(listener.GetContext(), folder);
				}
				catch (Exception exception) when (exception is HttpListenerException || exception is ObjectDisposedException)
				{
					return;
				}
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	private static void Answer(HttpListenerContext context, string folder)
	{
		HttpListenerRequest request = context.Request;
		int status = 404;
		string body = string.Empty;
		if (request.Url.AbsolutePath.EndsWith("/applicationstate"))
		{
			if (request.HttpMethod == "GET")
			{
				string file = StateFile(folder, request.QueryString["userID"] ?? string.Empty);
				if (File.Exists(file))
				{
					status = 200;
					body = File.ReadAllText(file);
				}
			}
			else if (request.HttpMethod == "POST")
			{
				string state = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
				string userId = ReadUserId(state);
				status = userId != null ? 200 : 400;
				if (userId != null)
				{
					File.WriteAllText(StateFile(folder, userId), state);
				}
			}
			else
			{
				status = 405;
			}
		}

		Console.WriteLine("state server: " + request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	private static string ReadUserId(string state)
	{
		try
		{
			JsonElement user;
			JsonElement id;
			JsonElement root = JsonDocument.Parse(state).RootElement;
			return root.TryGetProperty("CurrentFacebookUser", out user) && user.TryGetProperty("ID", out id) && id.ValueKind == JsonValueKind.String ? id.GetString() : null;
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static string StateFile(string folder, string userId)
	{
		return Path.Combine(folder, Uri.EscapeDataString(userId) + ".json");
	}
}
