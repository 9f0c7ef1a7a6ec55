// Stand-in for the Facebook SDK (Facebook.Unity), the sign-in and social service: every call answers at once from a
// small graph file, Facebook/graph.json beside the program or the file named by the setting FB_GRAPH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	/// <summary>
	/// Only RawResult and Error exist here; the SDK's results also carry members such as
	/// ResultDictionary and Cancelled.
	/// </summary>
	public interface IResult {
		string RawResult { get; }
		string Error { get; }
	}
	public interface IGraphResult : IResult { }
	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }

	class Result : IGraphResult, ILoginResult, IAppRequestResult {
		public string RawResult { get; set; }
		public string Error { get; set; }

		internal static Result Of(object answer) {
			return new Result { RawResult = JsonSerializer.Serialize(answer) };
		}

		internal static Result Failed(string message) {
			return new Result { Error = message, RawResult = JsonSerializer.Serialize(new { error = new { message } }) };
		}
	}

	public enum HttpMethod { GET, POST, DELETE }

	public class AccessToken {
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
	}

	public static class FB {
		static List<string> granted = new List<string>();
		static int lastId;
		// What was posted to the feed or as an Open Graph action: the path and its fields.
		public static List<string> Posts = new List<string>();

		static JsonElement Graph {
			get {
				string path = Environment.GetEnvironmentVariable("FB_GRAPH") ?? Path.Combine(AppContext.BaseDirectory, "Facebook", "graph.json");
				return JsonDocument.Parse(File.ReadAllText(path)).RootElement;
			}
		}

		public static bool IsLoggedIn {
			get { return AccessToken.CurrentAccessToken != null; }
		}

		/// <summary>
		/// Calls onInitComplete at once and never calls onHideUnity, whereas the SDK calls back
		/// only after it has initialized and calls onHideUnity when its dialogs cover the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null) {
			onInitComplete();
		}

		// Logs in as the graph's own user, granting what was asked.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			string me = Graph.GetProperty("me").GetString();
			granted = permissions.ToList();
			AccessToken.CurrentAccessToken = new AccessToken { UserId = me, TokenString = "token-" + me };
			callback(Result.Of(new { user_id = me, access_token = "token-" + me, granted_permissions = granted }));
		}

		public static void LogOut() {
			AccessToken.CurrentAccessToken = null;
			granted = new List<string>();
		}

		/// <summary>
		/// Answers synchronously from the graph file without a network call, whereas the SDK calls
		/// back only after a Graph API request.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null) {
			callback(Answer(query, method, formData));
		}

		static Result Answer(string query, HttpMethod method, IDictionary<string, string> formData) {
			if (!IsLoggedIn) {
				return Result.Failed("An active access token must be used to query information about the current user.");
			}
			JsonElement graph = Graph;
			string me = AccessToken.CurrentAccessToken.UserId;
			string[] pathAndQuery = query.Split('?');
			string path = pathAndQuery[0].Replace("/me", "/" + me);
			if (method == HttpMethod.POST && path.StartsWith("/" + me + "/")) {
				Posts.Add(path + " " + JsonSerializer.Serialize(formData));
				return Result.Of(new { id = me + "_" + ++lastId });
			}
			if (path == "/" + me + "/permissions") {
				return Result.Of(new { data = granted.Select(p => new { permission = p, status = "granted" }) });
			}
			if (path == "/" + me + "/friends") {
				string[] friends = graph.GetProperty("friends").EnumerateArray().Select(f => f.GetString()).ToArray();
				return Result.Of(new { data = friends.Select(id => User(graph, id, "id,name")), summary = new { total_count = friends.Length } });
			}
			string uid = path.TrimStart('/');
			if (method != HttpMethod.GET || !graph.GetProperty("users").TryGetProperty(uid, out _)) {
				return Result.Failed("Unsupported get request. Object with ID '" + uid + "' does not exist.");
			}
			string fields = pathAndQuery.Length > 1 && pathAndQuery[1].StartsWith("fields=") ? pathAndQuery[1].Substring(7) : "id,name";
			return Result.Of(User(graph, uid, fields));
		}

		static Dictionary<string, string> User(JsonElement graph, string uid, string fields) {
			JsonElement user = graph.GetProperty("users").GetProperty(uid);
			return fields.Split(',').ToDictionary(f => f, f => f == "id" ? uid : user.GetProperty(f).GetString());
		}

		// Sends to the given friends, or to all of them when none are named; an empty list is a cancelled dialog.
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback) {
			// No dialog opens here, and message, filters, excludeIds, maxRecipients, data and
			// title are ignored, unlike the SDK.
			if (!IsLoggedIn) {
				callback(Result.Failed("An active access token must be used to send requests."));
				return;
			}
			string[] recipients = to == null ? Graph.GetProperty("friends").EnumerateArray().Select(f => f.GetString()).ToArray() : to.ToArray();
			callback(recipients.Length == 0 ? Result.Of(new { cancelled = true }) : Result.Of(new { request = (++lastId).ToString(), to = recipients }));
		}
	}
}

namespace Facebook.MiniJSON {
	public static class Json {
		// Objects come back as Dictionary<string, object>, arrays as List<object>; bad JSON gives null.
		public static object Deserialize(string json) {
			try {
				return Convert(JsonDocument.Parse(json).RootElement);
			}
			catch (JsonException) {
				return null;
			}
		}

		static object Convert(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
