// Stands in for Facebook: the OAuth dialog (a plain stand-in that signs the data file's user in and redirects to the
// callback with a new access token) and the Graph API calls the add-on makes (look-up by URL or id, me, me/groups,
// search, feeds and comments with paging, ids= look-ups, photos and their pictures), answered from facebook.json.
namespace WebServices
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using Newtonsoft.Json.Linq;

	public class FacebookService
	{
		private const int DEFAULT_LIMIT = 25;
		private static readonly string[] HIDDEN_FIELDS = { "members", "image", "wall", "attachment", "tagged", "likes", "parent" };

		private readonly ServiceData myData;
		private readonly JObject myGraph;

		// access token -> (user id, expiry)
		private readonly ConcurrentDictionary<string, Tuple<string, DateTime>> myTokens = new ConcurrentDictionary<string, Tuple<string, DateTime>>();

		public FacebookService(ServiceData aData)
		{
			myData = aData;
			myGraph = aData.Facebook;
			foreach (JObject token in myGraph["tokens"])
			{
				myTokens[(string)token["token"]] = Tuple.Create((string)token["user"], DateTimeOffset.Parse((string)token["expires"], CultureInfo.InvariantCulture).UtcDateTime);
			}
		}

		#region The www side: sign-in dialog

		public void HandleWww(ServiceCall aCall)
		{
			string path = string.Join("/", aCall.Segments);
			if (path == "dialog/oauth")
			{
				JObject application = myData.Application("Facebook");
				string redirect = aCall.Query["redirect_uri"];
				if (application == null || aCall.Query["client_id"] != (string)application["token"])
				{
					aCall.Text(400, "Invalid App ID: " + aCall.Query["client_id"]);
				}
				else if (!ServiceCall.IsLoopback(redirect))
				{
					// Facebook checks redirect_uri against the URIs configured for the app; this
					// stub refuses every address that does not point at this machine.
					aCall.Text(400, "URL blocked: redirect_uri must point at this machine: " + redirect);
				}
				else if (aCall.Query["response_type"] != "token")
				{
					// Only the implicit flow is served; Facebook's dialog also answers
					// response_type=code, which is its default, with an authorization code.
					aCall.Text(400, "Only response_type=token is served");
				}
				else
				{
					string token = "EAA" + Guid.NewGuid().ToString("N");
					int lifetime = (int)myGraph["tokenLifetimeSeconds"];
					myTokens[token] = Tuple.Create((string)myGraph["signInUser"], DateTime.UtcNow.AddSeconds(lifetime));
					aCall.Redirect(string.Format("{0}#access_token={1}&expires_in={2}", redirect.Split('#')[0], token, lifetime));
				}
			}
			else if (path == "connect/login_success.html")
			{
				aCall.Text(200, "<html><body>Success</body></html>", "text/html; charset=utf-8");
			}
			else
			{
				aCall.Text(404, "Unknown Facebook page");
			}
		}

		#endregion

		#region The Graph API

		public void HandleGraph(ServiceCall aCall)
		{
			if (aCall.Segments.Count > 0 && aCall.Segments[0].StartsWith("v") && aCall.Segments[0].Contains("."))
			{
				aCall.Consume(1);
			}
			var path = aCall.Segments;

			if (path.Count == 2 && path[1] == "picture")
			{
				JObject photo = Find(path[0]);
				if (photo == null || photo["image"] == null)
				{
					GraphError(aCall, 404, 803, "(#803) Some of the aliases you requested do not exist: " + path[0]);
					return;
				}
				// The image bytes are sent directly; the Graph API answers the picture edge with a
				// redirect to the image unless redirect=false is given.
				aCall.Bytes(200, Convert.FromBase64String((string)photo["image"]), "image/png");
				return;
			}

			string userId = CheckToken(aCall);
			if (userId == null)
			{
				return;
			}

			if (path.Count == 0)
			{
				Root(aCall);
			}
			else if (path.Count == 1 && path[0] == "search")
			{
				Search(aCall);
			}
			else
			{
				JObject node = path[0] == "me" ? Find(userId) : Find(path[0]);
				if (node == null)
				{
					GraphError(aCall, 400, 100, string.Format("Unsupported get request. Object with ID '{0}' does not exist", path[0]));
				}
				else if (path.Count == 1)
				{
					aCall.Json(200, Render(aCall, node));
				}
				else if (path.Count == 2 && path[1] == "groups" && path[0] == "me")
				{
					var groups = Collection("groups").Where(g => g["members"].Any(m => (string)m == userId));
					aCall.Json(200, new JObject { { "data", new JArray(groups.Select(g => Render(aCall, g))) } });
				}
				else if (path.Count == 2 && path[1] == "feed")
				{
					Feed(aCall, node, userId);
				}
				else if (path.Count == 2 && path[1] == "comments")
				{
					aCall.Json(200, Comments(aCall, (string)node["id"], aCall.Query["limit"], aCall.Query["after"], aCall.Query["fields"], aCall.RawQuery));
				}
				else
				{
					GraphError(aCall, 400, 2500, "Unknown path components: /" + string.Join("/", path.Skip(1)));
				}
			}
		}

		/// <summary>
		/// "?ids=a,b": a map of each id to its object; "?id=x": the object of that id, name or facebook.com URL.
		/// </summary>
		private void Root(ServiceCall aCall)
		{
			string ids = aCall.Query["ids"];
			if (ids != null)
			{
				var result = new JObject();
				foreach (string id in ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					JObject node = Find(id.Trim());
					if (node == null)
					{
						GraphError(aCall, 404, 803, "(#803) Some of the aliases you requested do not exist: " + id);
						return;
					}
					result[id.Trim()] = Render(aCall, node);
				}
				aCall.Json(200, result);
				return;
			}

			string key = aCall.Query["id"];
			JObject found = key == null ? null : FindByUrl(key) ?? Find(key);
			if (found == null)
			{
				GraphError(aCall, 404, 803, "(#803) Some of the aliases you requested do not exist: " + key);
				return;
			}
			aCall.Json(200, Render(aCall, found));
		}

		private void Search(ServiceCall aCall)
		{
			string q = (aCall.Query["q"] ?? string.Empty).ToLowerInvariant();
			string type = aCall.Query["type"];
			if (type != "page")
			{
				GraphError(aCall, 400, 100, "(#100) Unsupported search type: " + type);
				return;
			}
			var found = Collection("pages").Where(n => ((string)n["name"] ?? string.Empty).ToLowerInvariant().Contains(q)
				|| ((string)n["username"] ?? string.Empty).ToLowerInvariant() == q || (string)n["id"] == q);
			aCall.Json(200, new JObject { { "data", new JArray(found.Select(n => Project(new JObject { { "name", n["name"] }, { "id", n["id"] }, { "privacy", n["privacy"] } }, null))) } });
		}

		private void Feed(ServiceCall aCall, JObject aWall, string aUserId)
		{
			string kind = Kind(aWall);
			if (kind == "group" && !aWall["members"].Any(m => (string)m == aUserId))
			{
				GraphError(aCall, 400, 10, "(#10) Requires membership of the group to read its feed");
				return;
			}
			if (kind != "group" && kind != "page" && kind != "user")
			{
				GraphError(aCall, 400, 100, "(#100) Tried accessing nonexisting field (feed) on node type (" + kind + ")");
				return;
			}

			var posts = Collection("posts").Where(p => (string)p["wall"] == (string)aWall["id"])
				.OrderByDescending(p => (string)p["created_time"], StringComparer.Ordinal).ToList();
			string next;
			var page = Page(posts, aCall.Query["limit"], aCall.Query["after"], out next);
			var result = new JObject { { "data", new JArray(page.Select(p => Project(RenderPost(aCall, p), aCall.Query["fields"]))) } };
			if (next != null)
			{
				result["paging"] = new JObject { { "next", NextUrl(aCall.Base + "/" + string.Join("/", aCall.Segments), aCall.RawQuery, next) } };
			}
			aCall.Json(200, result);
		}

		/// <summary>
		/// The comments on a post or a comment, one page of them, with the URL of the next (the query of the comments
		/// edge as asked, or for the comments inlined in a post, the query the edge takes).
		/// </summary>
		private JObject Comments(ServiceCall aCall, string aParentId, string aLimit, string anAfter, string aFields, string aQuery = null)
		{
			var comments = Collection("comments").Where(c => (string)c["parent"] == aParentId)
				.OrderBy(c => (string)c["created_time"], StringComparer.Ordinal).ToList();
			string next;
			var page = Page(comments, aLimit, anAfter, out next);
			var result = new JObject { { "data", new JArray(page.Select(c => Project(RenderComment(aCall, c), aFields))) } };
			if (next != null)
			{
				string query = aQuery ?? string.Format("access_token={0}&limit={1}&fields={2}", aCall.Query["access_token"], DEFAULT_LIMIT, Uri.EscapeDataString(aFields));
				result["paging"] = new JObject { { "next", NextUrl(aCall.Base + "/" + aParentId + "/comments", query, next) } };
			}
			return result;
		}

		private JObject RenderPost(ServiceCall aCall, JObject aPost)
		{
			var post = new JObject { { "id", aPost["id"] }, { "from", Reference((string)aPost["from"]) } };
			if (aPost["tagged"] != null)
			{
				post["to"] = new JObject { { "data", new JArray(aPost["tagged"].Select(t => Reference((string)t))) } };
			}
			foreach (string field in new[] { "message", "description", "source" })
			{
				if (aPost[field] != null)
				{
					post[field] = aPost[field];
				}
			}

			var attachment = aPost["attachment"] as JObject;
			if (attachment != null)
			{
				var rendered = new JObject(attachment.Properties().Where(p => p.Name != "target"));
				JObject target = attachment["target"] == null ? null : Find((string)attachment["target"]);
				rendered["target"] = attachment["target"] != null ? new JObject { { "id", attachment["target"] } } : new JObject { { "url", attachment["unshimmed_url"] } };
				if (target != null && target["image"] != null)
				{
					string picture = PictureUrl(aCall, target);
					rendered["media"] = new JObject { { "source", picture } };
					post["full_picture"] = picture;
				}
				post["attachments"] = new JObject { { "data", new JArray(rendered) } };
			}

			// Only the summary count is filled in and the data list is always empty; the Graph API
			// lists the likers in data.
			post["likes"] = new JObject { { "data", new JArray() }, { "summary", new JObject { { "total_count", aPost["likes"] ?? 0 } } } };
			JObject comments = Comments(aCall, (string)aPost["id"], null, null, "id,from,message,created_time");
			if (((JArray)comments["data"]).Count > 0)
			{
				post["comments"] = comments;
			}
			post["created_time"] = aPost["created_time"];
			post["updated_time"] = aPost["updated_time"] ?? aPost["created_time"];
			return post;
		}

		private JObject RenderComment(ServiceCall aCall, JObject aComment)
		{
			var comment = new JObject
			{
				{ "id", aComment["id"] },
				{ "from", Reference((string)aComment["from"]) },
				{ "message", aComment["message"] },
				{ "created_time", aComment["created_time"] },
				{ "like_count", aComment["likes"] ?? 0 }
			};
			JObject replies = Comments(aCall, (string)aComment["id"], null, null, "id,from,message,created_time,like_count");
			if (((JArray)replies["data"]).Count > 0)
			{
				comment["comments"] = replies;
			}
			return comment;
		}

		/// <summary>
		/// An object as the Graph API answers it: its public fields (photos with their picture URL, posts and comments
		/// rendered), its metadata when asked, cut to the requested fields.
		/// </summary>
		private JObject Render(ServiceCall aCall, JObject aNode)
		{
			string kind = Kind(aNode);
			JObject result;
			if (kind == "post")
			{
				result = RenderPost(aCall, aNode);
			}
			else if (kind == "comment")
			{
				result = RenderComment(aCall, aNode);
			}
			else
			{
				result = new JObject(aNode.Properties().Where(p => !HIDDEN_FIELDS.Contains(p.Name)));
				if (kind == "photo")
				{
					result["source"] = PictureUrl(aCall, aNode);
				}
			}
			if (aCall.Query["metadata"] == "1")
			{
				result["metadata"] = new JObject { { "type", kind } };
			}
			return Project(result, aCall.Query["fields"]);
		}

		/// <summary>
		/// Keeps the id and the top-level fields named in a Graph "fields" list (e.g. "id,metadata{type},likes.summary(true)").
		/// </summary>
		private static JObject Project(JObject anObject, string aFields)
		{
			foreach (JProperty empty in anObject.Properties().Where(p => p.Value.Type == JTokenType.Null).ToList())
			{
				empty.Remove();
			}
			if (string.IsNullOrEmpty(aFields))
			{
				return anObject;
			}

			// Nested selections and modifiers such as {type}, .summary(true) or .limit(5) are not
			// applied here: a named field keeps its whole value and id is always kept, while the
			// Graph API applies them.
			var names = new HashSet<string> { "id" };
			int depth = 0, start = 0;
			for (int i = 0; i <= aFields.Length; i++)
			{
				char c = i < aFields.Length ? aFields[i] : ',';
				depth += c == '{' || c == '(' ? 1 : c == '}' || c == ')' ? -1 : 0;
				if (c == ',' && depth == 0)
				{
					names.Add(aFields.Substring(start, i - start).Split('{', '.', '(')[0].Trim());
					start = i + 1;
				}
			}
			return new JObject(anObject.Properties().Where(p => names.Contains(p.Name)));
		}

		/// <summary>
		/// One page of the items after the cursor (an item id); the limit asked is capped by the data file's maxPageSize.
		/// </summary>
		private List<JObject> Page(List<JObject> anItems, string aLimit, string anAfter, out string aNext)
		{
			int limit;
			if (!int.TryParse(aLimit, out limit) || limit <= 0)
			{
				limit = DEFAULT_LIMIT;
			}
			limit = Math.Min(limit, (int)myGraph["maxPageSize"]);
			int start = anAfter == null ? 0 : anItems.FindIndex(i => (string)i["id"] == anAfter) + 1;
			var page = anItems.Skip(start).Take(limit).ToList();
			// Paging here carries only a next link, with the last item's id as its after value;
			// the Graph API returns opaque before and after cursors and can also give a previous
			// link.
			aNext = start + page.Count < anItems.Count ? (string)page.Last()["id"] : null;
			return page;
		}

		private static string NextUrl(string aPath, string aQuery, string anAfter)
		{
			var parameters = aQuery.Split('&').Where(p => p.Length > 0 && !p.StartsWith("after=")).Concat(new[] { "after=" + anAfter });
			return aPath + "?" + string.Join("&", parameters);
		}

		private string CheckToken(ServiceCall aCall)
		{
			string token = aCall.Query["access_token"];
			Tuple<string, DateTime> owner;
			if (string.IsNullOrEmpty(token))
			{
				GraphError(aCall, 400, 104, "An access token is required to request this resource.");
				return null;
			}
			if (!myTokens.TryGetValue(token, out owner))
			{
				GraphError(aCall, 400, 190, "Invalid OAuth access token.");
				return null;
			}
			if (owner.Item2 <= DateTime.UtcNow)
			{
				GraphError(aCall, 400, 190, "Error validating access token: Session has expired on " + owner.Item2.ToString("R"));
				return null;
			}
			return owner.Item1;
		}

		private static void GraphError(ServiceCall aCall, int aStatus, int aCode, string aMessage)
		{
			string type = aCode == 190 || aCode == 104 || aCode == 10 || aCode == 803 ? "OAuthException" : "GraphMethodException";
			aCall.Json(aStatus, new JObject { { "error", new JObject { { "message", aMessage }, { "type", type }, { "code", aCode } } } });
		}

		#endregion

		#region The data

		private IEnumerable<JObject> Collection(string aName)
		{
			return myGraph[aName] == null ? Enumerable.Empty<JObject>() : myGraph[aName].Children<JObject>();
		}

		private static readonly string[] KINDS = { "users", "pages", "groups", "photos", "posts", "comments" };

		private string Kind(JObject aNode)
		{
			return KINDS.First(k => Collection(k).Contains(aNode)).TrimEnd('s');
		}

		/// <summary>
		/// The object of that id, or the user, page or group of that user name.
		/// </summary>
		private JObject Find(string anIdOrName)
		{
			return KINDS.SelectMany(Collection).FirstOrDefault(n => (string)n["id"] == anIdOrName)
				?? KINDS.Take(3).SelectMany(Collection).FirstOrDefault(n => string.Equals((string)n["username"], anIdOrName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The user, page or group a facebook.com URL shows: /name, /groups/name-or-id, /pages/Title/id, /profile.php?id=id.
		/// </summary>
		private JObject FindByUrl(string aUrl)
		{
			Uri url;
			if (!Uri.TryCreate(aUrl, UriKind.Absolute, out url))
			{
				return null;
			}
			var segments = url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (segments.Length == 0)
			{
				return null;
			}
			if (segments[0] == "groups" && segments.Length > 1)
			{
				return Collection("groups").FirstOrDefault(g => (string)g["id"] == segments[1] || string.Equals((string)g["username"], segments[1], StringComparison.OrdinalIgnoreCase));
			}
			if (segments[0] == "profile.php")
			{
				return Find(System.Web.HttpUtility.ParseQueryString(url.Query)["id"]);
			}
			return Find(segments[0] == "pages" ? segments.Last() : segments[0]);
		}

		private JObject Reference(string anId)
		{
			JObject node = Find(anId);
			return new JObject { { "name", node != null ? node["name"] : null }, { "id", anId } };
		}

		private static string PictureUrl(ServiceCall aCall, JObject aPhoto)
		{
			return aCall.Origin + "/graph/" + aPhoto["id"] + "/picture";
		}

		#endregion
	}
}
