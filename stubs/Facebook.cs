// Stand-in for the Facebook SDK, a sign-in service: it signs in at once, keeps the last post's fields and
// answers an app request with the friends the host set in pickedFriends. Facebook.MiniJSON.Json parses JSON
// with System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public string Text { get; private set; }
		public string Error { get; private set; }
		public FBResult(string text, string error = null) { Text = text; Error = error; }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get; private set; }
		public static Dictionary<string, string> lastFeed;
		public static readonly List<string> pickedFriends = new List<string>();
		static int posts;

		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			// Calls onInitComplete before returning and never uses onHideUnity, whereas the real
			// SDK finishes initializing asynchronously.
			onInitComplete();
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			IsLoggedIn = true;
			callback(new FBResult(JsonSerializer.Serialize(new { access_token = "stand-in", scope })));
		}

		public static void Logout() { IsLoggedIn = false; }

		public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
			string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
			string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
			FacebookDelegate callback = null)
		{
			// Only these six fields are kept. No feed dialog is shown, and mediaSource,
			// actionName, actionLink, reference and properties are ignored.
			lastFeed = new Dictionary<string, string> {
				{ "toId", toId }, { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption },
				{ "linkDescription", linkDescription }, { "picture", picture }
			};
			Debug.Log("Facebook post: " + linkDescription);
			if (callback != null)
				callback(new FBResult(JsonSerializer.Serialize(new { id = "post_" + ++posts })));
		}

		public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate callback)
		{
			// Opens no dialog and ignores every argument except message and callback.
			Debug.Log("Facebook request: " + message);
			callback(new FBResult(JsonSerializer.Serialize(new { request = "request_1", to = pickedFriends })));
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double; bad JSON is null.
		public static object Deserialize(string json)
		{
			try {
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Convert(doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> map = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						map[p.Name] = Convert(p.Value);
					return map;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
