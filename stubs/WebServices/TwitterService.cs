// Stands in for Twitter: the OAuth 1.0a steps (request token, authorize - a plain stand-in that signs the user in -
// and access token, each HMAC-SHA1 signature checked) and the REST API 1.1 calls the add-on makes (users/lookup,
// statuses/user_timeline, lists/statuses, favorites/list, search/tweets with max_id paging and a per-token rate limit),
// answered from twitter.json.
namespace WebServices
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;
	using System.Text.RegularExpressions;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// Answers the OAuth and REST routes from the data file's JSON and keeps issued tokens and call
	/// counts in memory only; unlike Twitter, it returns only the response fields that it builds
	/// itself.
	/// </summary>
	public class TwitterService
	{
		private static readonly TimeSpan RATE_LIMIT_WINDOW = TimeSpan.FromMinutes(15);

		private readonly ServiceData myData;
		private readonly JObject myTwitter;

		// token -> {secret, callback, verifier, screen_name} (request tokens) or {token, secret, screen_name, revoked, rateLimits} (access tokens)
		private readonly ConcurrentDictionary<string, JObject> myRequestTokens = new ConcurrentDictionary<string, JObject>();
		private readonly ConcurrentDictionary<string, JObject> myAccessTokens = new ConcurrentDictionary<string, JObject>();

		// "access token resource" -> times of its calls in the current window
		private readonly Dictionary<string, List<DateTime>> myCalls = new Dictionary<string, List<DateTime>>();

		public TwitterService(ServiceData aData)
		{
			myData = aData;
			myTwitter = aData.Twitter;
			foreach (JObject token in myTwitter["accessTokens"])
			{
				myAccessTokens[(string)token["token"]] = token;
			}
		}

		public void Handle(ServiceCall aCall)
		{
			var path = aCall.Segments;
			string step = path.Count == 2 && path[0] == "oauth" ? path[1] : null;
			if (step == "request_token")
			{
				RequestToken(aCall);
			}
			else if (step == "authorize")
			{
				Authorize(aCall);
			}
			else if (step == "access_token")
			{
				AccessToken(aCall);
			}
			else if (path.Count > 1 && path[0] == "1.1" && path.Last().EndsWith(".json"))
			{
				string resource = string.Join("/", path.Skip(1));
				Api(aCall, resource.Substring(0, resource.Length - ".json".Length));
			}
			else
			{
				Error(aCall, 404, 34, "Sorry, that page does not exist.");
			}
		}

		#region OAuth 1.0a

		private void RequestToken(ServiceCall aCall)
		{
			Dictionary<string, string> oauth = Verify(aCall, string.Empty);
			if (oauth == null)
			{
				return;
			}
			string callback;
			if (!oauth.TryGetValue("oauth_callback", out callback))
			{
				Error(aCall, 401, 32, "Could not authenticate you: oauth_callback missing.");
				return;
			}
			string token = NewSecret(), secret = NewSecret();
			myRequestTokens[token] = new JObject { { "secret", secret }, { "callback", callback } };
			aCall.Text(200, string.Format("oauth_token={0}&oauth_token_secret={1}&oauth_callback_confirmed=true", token, secret), "application/x-www-form-urlencoded");
		}

		/// <summary>
		/// The user's step, a plain stand-in: the user named by screen_name (or the data file's signInUser) grants access at once.
		/// </summary>
		private void Authorize(ServiceCall aCall)
		{
			JObject request;
			string token = aCall.Query["oauth_token"];
			if (token == null || !myRequestTokens.TryGetValue(token, out request))
			{
				aCall.Text(401, "This page is no longer valid: unknown oauth_token.");
				return;
			}
			JObject user = User(aCall.Query["screen_name"]) ?? User((string)myTwitter["signInUser"]);
			string verifier = NewSecret().Substring(0, 7), callback = (string)request["callback"];
			request["verifier"] = verifier;
			request["screen_name"] = user["screen_name"];
			// Unlike Twitter, which checks the callback against the application's registered
			// callback URLs, this stub accepts any callback on the local machine and refuses all
			// others.
			if (!ServiceCall.IsLoopback(callback))
			{
				aCall.Text(400, "The callback must point at this machine: " + callback);
			}
			else
			{
				aCall.Redirect(string.Format("{0}{1}oauth_token={2}&oauth_verifier={3}", callback, callback.Contains("?") ? "&" : "?", token, verifier));
			}
		}

		private void AccessToken(ServiceCall aCall)
		{
			JObject request;
			Dictionary<string, string> header = ParseHeader(aCall.Header("Authorization"));
			string token;
			if (header == null || !header.TryGetValue("oauth_token", out token) || !myRequestTokens.TryGetValue(token, out request))
			{
				Error(aCall, 401, 89, "Invalid request token.");
				return;
			}
			Dictionary<string, string> oauth = Verify(aCall, (string)request["secret"]);
			if (oauth == null)
			{
				return;
			}
			string verifier;
			oauth.TryGetValue("oauth_verifier", out verifier);
			if (request["verifier"] == null || verifier != (string)request["verifier"])
			{
				Error(aCall, 401, 32, "Could not authenticate you: wrong oauth_verifier.");
				return;
			}

			myRequestTokens.TryRemove(token, out request);
			JObject user = User((string)request["screen_name"]);
			var access = new JObject { { "token", NewSecret() }, { "secret", NewSecret() }, { "screen_name", user["screen_name"] } };
			myAccessTokens[(string)access["token"]] = access;
			aCall.Text(200, string.Format("oauth_token={0}&oauth_token_secret={1}&user_id={2}&screen_name={3}", access["token"], access["secret"], user["id"], user["screen_name"]), "application/x-www-form-urlencoded");
		}

		/// <summary>
		/// Checks the Authorization header: the consumer key of the add-on's Twitter application, a fresh timestamp
		/// and the HMAC-SHA1 signature of method, URL and parameters keyed by the consumer secret and the token secret.
		/// Answers the error itself and returns null when they don't hold.
		/// </summary>
		private Dictionary<string, string> Verify(ServiceCall aCall, string aTokenSecret)
		{
			Dictionary<string, string> oauth = ParseHeader(aCall.Header("Authorization"));
			JObject application = myData.Application("Twitter");
			string consumerKey, signature, timestamp;
			long seconds;
			if (oauth == null || application == null || !oauth.TryGetValue("oauth_consumer_key", out consumerKey) || consumerKey != (string)application["token"]
				|| !oauth.TryGetValue("oauth_signature", out signature) || !oauth.TryGetValue("oauth_timestamp", out timestamp))
			{
				Error(aCall, 401, 32, "Could not authenticate you.");
				return null;
			}
			if (!long.TryParse(timestamp, out seconds) || Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds) > 300)
			{
				Error(aCall, 401, 135, "Timestamp out of bounds.");
				return null;
			}

			// Only the Authorization header and query parameters go into the signature here; a
			// form-encoded request body, which OAuth 1.0a also signs, is left out, and oauth_nonce
			// is never checked for reuse, unlike Twitter, which rejects a repeated nonce.
			var parameters = oauth.Where(p => p.Key != "oauth_signature").ToList();
			foreach (string key in aCall.Query.AllKeys.Where(k => k != null))
			{
				parameters.AddRange(aCall.Query.GetValues(key).Select(v => new KeyValuePair<string, string>(key, v)));
			}
			string normalised = string.Join("&", parameters.Select(p => Encode(p.Key) + "=" + Encode(p.Value)).OrderBy(p => p, StringComparer.Ordinal));
			string baseString = aCall.Method.ToUpperInvariant() + "&" + Encode(aCall.Origin + aCall.RawPath) + "&" + Encode(normalised);
			using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode((string)application["tokenSecret"]) + "&" + Encode(aTokenSecret))))
			{
				if (Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString))) != signature)
				{
					Error(aCall, 401, 32, "Could not authenticate you.");
					return null;
				}
			}
			return oauth;
		}

		private static Dictionary<string, string> ParseHeader(string aHeader)
		{
			if (aHeader == null || !aHeader.StartsWith("OAuth ", StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			return Regex.Matches(aHeader.Substring(6), @"([\w.~%-]+)=""([^""]*)""").Cast<Match>()
				.ToDictionary(m => Uri.UnescapeDataString(m.Groups[1].Value), m => Uri.UnescapeDataString(m.Groups[2].Value));
		}

		private static string Encode(string aValue)
		{
			const string UNRESERVED = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-._~";
			return string.Concat(Encoding.UTF8.GetBytes(aValue).Select(b => UNRESERVED.IndexOf((char)b) >= 0 ? ((char)b).ToString() : "%" + b.ToString("X2")));
		}

		private static string NewSecret()
		{
			return Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', 'A').Replace('/', 'B');
		}

		#endregion

		#region REST API 1.1

		private void Api(ServiceCall aCall, string aResource)
		{
			JObject access;
			Dictionary<string, string> header = ParseHeader(aCall.Header("Authorization"));
			string token;
			if (header == null || !header.TryGetValue("oauth_token", out token) || !myAccessTokens.TryGetValue(token, out access) || (bool?)access["revoked"] == true)
			{
				Error(aCall, 401, 89, "Invalid or expired token.");
				return;
			}
			if (Verify(aCall, (string)access["secret"]) == null || RateLimited(aCall, access, aResource))
			{
				return;
			}

			var query = aCall.Query;
			if (aResource == "users/lookup")
			{
				// Only screen_name is read; Twitter's user_id parameter for this resource is
				// ignored here.
				var users = (query["screen_name"] ?? string.Empty).Split(',').Select(User).Where(u => u != null).ToList();
				if (users.Count == 0)
				{
					Error(aCall, 404, 17, "No user matches for specified terms.");
					return;
				}
				aCall.Json(200, new JArray(users.Select(RenderUser)));
				return;
			}

			IEnumerable<JObject> tweets;
			bool retweets = query["include_rts"] != "0" && query["include_rts"] != "false";
			if (aResource == "statuses/user_timeline" && User(query["screen_name"]) != null)
			{
				bool replies = query["exclude_replies"] != "1" && query["exclude_replies"] != "true";
				tweets = Tweets().Where(t => Same((string)t["user"], query["screen_name"]) && (retweets || t["retweet_of"] == null) && (replies || t["in_reply_to"] == null));
			}
			else if (aResource == "lists/statuses" && List(query["owner_screen_name"], query["slug"]) != null)
			{
				var members = List(query["owner_screen_name"], query["slug"])["members"].Select(m => (string)m).ToList();
				tweets = Tweets().Where(t => members.Any(m => Same(m, (string)t["user"])) && (retweets || t["retweet_of"] == null));
			}
			else if (aResource == "favorites/list" && User(query["screen_name"]) != null)
			{
				var favourites = User(query["screen_name"])["favorites"] ?? new JArray();
				tweets = Tweets().Where(t => favourites.Any(f => (long)f == (long)t["id"]));
			}
			else if (aResource == "search/tweets" && !string.IsNullOrEmpty(query["q"]))
			{
				tweets = Tweets().Where(t => Matches(t, query["q"]));
			}
			else
			{
				Error(aCall, 404, 34, "Sorry, that page does not exist.");
				return;
			}

			// Newest first, none above max_id, at most count (capped by the data file's maxPageSize).
			bool search = aResource == "search/tweets";
			long maxId, count;
			// Filtering by replies and retweets happens before count is applied, so a page holds
			// up to count matching tweets, whereas Twitter applies count first and drops replies
			// and retweets afterwards, which can return fewer.
			var matching = tweets.Where(t => !long.TryParse(query["max_id"], out maxId) || (long)t["id"] <= maxId).OrderByDescending(t => (long)t["id"]).ToList();
			if (!long.TryParse(query["count"], out count) || count <= 0)
			{
				count = search ? 15 : 20;
			}
			count = Math.Min(Math.Min(count, search ? 100 : 200), (long)myTwitter["maxPageSize"]);
			var page = new JArray(matching.Take((int)count).Select(RenderStatus));
			if (!search)
			{
				aCall.Json(200, page);
				return;
			}

			// Twitter's search_metadata also carries fields such as count, query and max_id; this
			// stub sends only next_results, and only while more matches remain.
			var metadata = new JObject();
			if (matching.Count > count)
			{
				metadata["next_results"] = string.Format("?max_id={0}&q={1}&count={2}&include_entities=1", (long)page.Last["id"] - 1, Uri.EscapeDataString(query["q"]), count);
			}
			aCall.Json(200, new JObject { { "statuses", page }, { "search_metadata", metadata } });
		}

		/// <summary>
		/// Counts the calls of each access token to each resource in a 15-minute window; past the limit
		/// (the token's own rateLimits, else the data file's) answers 429.
		/// </summary>
		private bool RateLimited(ServiceCall aCall, JObject anAccess, string aResource)
		{
			JToken limit = anAccess["rateLimits"] != null && anAccess["rateLimits"][aResource] != null ? anAccess["rateLimits"][aResource] : myTwitter["rateLimits"][aResource];
			if (limit == null)
			{
				return false;
			}
			lock (myCalls)
			{
				// The window slides with each call: a call stops counting 15 minutes after it was
				// made, unlike Twitter's fixed windows, which reset all at once.
				string key = anAccess["token"] + " " + aResource;
				List<DateTime> calls;
				if (!myCalls.TryGetValue(key, out calls))
				{
					myCalls[key] = calls = new List<DateTime>();
				}
				calls.RemoveAll(t => t < DateTime.UtcNow - RATE_LIMIT_WINDOW);
				if (calls.Count >= (int)limit)
				{
					Error(aCall, 429, 88, "Rate limit exceeded");
					return true;
				}
				calls.Add(DateTime.UtcNow);
				return false;
			}
		}

		/// <summary>
		/// A search matches when each of its words does: "from:name" the author, "#tag" a hashtag, others the text.
		/// </summary>
		private bool Matches(JObject aTweet, string aQuery)
		{
			string text = Text(aTweet);
			return aQuery.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(word =>
				word.StartsWith("from:") ? Same((string)aTweet["user"], word.Substring(5))
				: word.StartsWith("#") ? Regex.IsMatch(text, "#" + Regex.Escape(word.Substring(1)) + @"\b", RegexOptions.IgnoreCase)
				: text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		/// <summary>
		/// A tweet as the add-on asks for it (tweet_mode=extended: the whole text in full_text).
		/// </summary>
		private JObject RenderStatus(JObject aTweet)
		{
			JObject original = aTweet["retweet_of"] == null ? null : Tweets().First(t => (long)t["id"] == (long)aTweet["retweet_of"]);
			string text = Text(aTweet);
			var status = new JObject
			{
				{ "created_at", DateTimeOffset.Parse((string)aTweet["created_at"], CultureInfo.InvariantCulture).UtcDateTime.ToString("ddd MMM dd HH:mm:ss +0000 yyyy", CultureInfo.InvariantCulture) },
				{ "id", aTweet["id"] },
				{ "full_text", text },
				{ "entities", Entities(text) },
				{ "user", RenderUser(User((string)aTweet["user"])) },
				{ "retweet_count", Tweets().Count(t => t["retweet_of"] != null && (long)t["retweet_of"] == (long)(original ?? aTweet)["id"]) }
			};
			if (original != null)
			{
				status["retweeted_status"] = RenderStatus(original);
			}
			return status;
		}

		/// <summary>
		/// The hashtags and the mentions of known users in a text.
		/// </summary>
		private JObject Entities(string aText)
		{
			var hashtags = Regex.Matches(aText, @"(?<![\w&])#(\w+)").Cast<Match>()
				.Select(m => new JObject { { "text", m.Groups[1].Value } });
			// Only mentions of users in the data file are listed, and neither hashtags nor
			// mentions carry indices or ids, unlike Twitter's entities.
			var mentions = Regex.Matches(aText, @"(?<!\w)@(\w{1,15})").Cast<Match>().Select(m => User(m.Groups[1].Value)).Where(u => u != null)
				.Select(u => new JObject { { "screen_name", u["screen_name"] }, { "name", u["name"] } });
			return new JObject { { "hashtags", new JArray(hashtags) }, { "user_mentions", new JArray(mentions) } };
		}

		private JObject RenderUser(JObject aUser)
		{
			var user = new JObject(aUser.Properties().Where(p => p.Name != "favorites"));
			user["statuses_count"] = Tweets().Count(t => Same((string)t["user"], (string)aUser["screen_name"]));
			return user;
		}

		private static void Error(ServiceCall aCall, int aStatus, int aCode, string aMessage)
		{
			aCall.Json(aStatus, new JObject { { "errors", new JArray(new JObject { { "code", aCode }, { "message", aMessage } }) } });
		}

		#endregion

		#region The data

		private IEnumerable<JObject> Tweets()
		{
			return myTwitter["tweets"].Children<JObject>();
		}

		private IEnumerable<JObject> Users()
		{
			return myTwitter["users"].Children<JObject>();
		}

		/// <summary>
		/// The tweet's text; a retweet's is "RT @author: " and the original's.
		/// </summary>
		private string Text(JObject aTweet)
		{
			if (aTweet["retweet_of"] == null)
			{
				return (string)aTweet["text"];
			}
			JObject original = Tweets().First(t => (long)t["id"] == (long)aTweet["retweet_of"]);
			return "RT @" + original["user"] + ": " + original["text"];
		}

		private JObject User(string aScreenName)
		{
			return Users().FirstOrDefault(u => Same((string)u["screen_name"], aScreenName != null ? aScreenName.Trim() : null));
		}

		private JObject List(string anOwner, string aSlug)
		{
			return myTwitter["lists"].Children<JObject>().FirstOrDefault(l => Same((string)l["owner"], anOwner) && Same((string)l["slug"], aSlug));
		}

		private static bool Same(string aName, string anotherName)
		{
			return string.Equals(aName, anotherName, StringComparison.OrdinalIgnoreCase);
		}

		#endregion
	}
}
