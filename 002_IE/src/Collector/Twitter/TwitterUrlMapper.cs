using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using System.Collections.Specialized;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
	/// <summary>
	/// Twitter Url Handler
	/// </summary>
	public class TwitterUrlMapper
	{
		#region private fields

		/// <summary>
		/// Special Twitter pages (not profile) that match the Twitter root url scheme
		/// (http://twitter.com/[something]) so are not valid screen names. If any of these
		/// pages are being viewed then no context will be returned.
		/// </summary>
		private static readonly List<string> INVALID_TWITTER_USERNAME_ELEMENTS = new List<string>()
		{ 
			"your_activity", // Profile page
			"activity", // Profile page
			"messages", // Profile page
			"who_to_follow", // Profile page
			"settings", // Profile page
			"i", // Settings page
			"about", // about page
			"tos", 
			"privacy", 
			"download", 
			"jobs", 
			"settings", 
			"search-advanced", 
			"search-home", 
			"following",
			"followers",
			"hashtag",
			"follower_requests",
		};

		/// <summary>
		/// Special Twitter pages that match the pattern for a user profile but are not valid profiles.
		/// </summary>
		private static readonly List<string> INVALID_USER_PROFILE_ELEMENTS = new List<string>()
		{
			"followers",
			"follower_requests",
			"followers_you_follow",
			"media",
		};

		/// <summary>
		/// Twitter host names
		/// </summary>
		private static readonly List<string> TWITTER_HOST_NAMES = new List<string>
        {
            "twitter.com",
            "www.twitter.com"
        };

        private const int TWITTER_PROFILE_USERNAME_INDEX = 0;
        private const int TWITTER_PROFILE_PAGE_INDEX = 1;
        private const int TWITTER_PROFILE_SUBPAGE_INDEX = 2;
		private const int TWITTER_SEARCH_URL_PAGE_INDEX = 0;
		private const int TWITTER_SEARCH_URL_QUERY_INDEX = 1;
		private const string TWITTER_SEARCH_URL_PATH = "search";
		private const string TWITTER_FOLLOWING_URL_PATH = "following";
		private const string TWITTER_FAVORITES_URL_PATH = "favorites";
        private const string TWITTER_TWEETS_URL_PATH = "tweets";

		/// <summary>
		/// Regex for scraping the screen name of the currently logged-in user from the supplied body HTML
		/// </summary>
        private const string CURRENT_USER_SCREENNAME_PATTERN = "(&quot;|\")(screenName|currentUserScreenName)(&quot;|\"):(&quot;|\")(\\w*)(&quot;|\")";
		
		#endregion

		/// <summary>
		/// Create Context From Uri
		/// </summary>
		/// <param name="aLocation"></param>
		/// <param name="aDocument"></param>
		/// <returns><see cref="TwitterContext"/></returns>
		public static TwitterContext GetContext(Uri aLocation, HtmlDocument aDocument)
		{
			// Maps a twitter.com page to a capturable context: a search query, user timeline,
			// favorites or list. Any other page or host gives null. A null aLocation throws.
			if (aLocation == null)
			{
				throw new ArgumentNullException("aLocation");
			}
			// Only the two listed hosts match, ignoring case.
			if (TWITTER_HOST_NAMES.Exists((string hostName) => { return string.Compare(aLocation.Host, hostName, ignoreCase: true) == 0; }))
			{
				List<string> urlElements = aLocation.GetUrlElements();

                // The site root has no path elements and gives no context.
                if (urlElements.Count < 1)
                {
                    return null;
                }

                string screenName = urlElements[TWITTER_PROFILE_USERNAME_INDEX];

                // Contains is case-sensitive, so e.g. "Settings" is not filtered here.
                if (INVALID_TWITTER_USERNAME_ELEMENTS.Contains(screenName))
                {
                    return null;
                }

                // May be null, or empty when the page holds an empty name. The value is carried
                // into every context below.
                string loggedInUserScreenName = ScrapeScreenName(aDocument);
                

                string query = string.Empty;
                // Query-string search form, /search?q=..., where the term is taken from q.
                if (aLocation.AbsoluteUri.Contains('?'))
				{
					string[] urlSplit = aLocation.AbsoluteUri.Split('?');
					Uri basePath = new Uri(urlSplit[0]);
					List<string> basePathUrlElements = basePath.GetUrlElements();
					if (string.Compare(basePathUrlElements[TWITTER_SEARCH_URL_PAGE_INDEX], TWITTER_SEARCH_URL_PATH, true) == 0)
					{
						if ( string.Compare(basePathUrlElements.Last(), "timeline", true) == 0)
						{
							// de-dupe
							return null;
						}
						NameValueCollection querystring = HttpUtility.ParseQueryString(urlSplit[TWITTER_SEARCH_URL_QUERY_INDEX]);
						string[] parameter = querystring.GetValues("q");
						query = (parameter != null && parameter.Length > 0) ? parameter[0] : string.Empty;
						return new TwitterContext { IsProfilePage = false, Query = HttpUtility.UrlDecode(query), LoggedInUserScreenName = loggedInUserScreenName };
					}
				}

				// Search path is different in new UI - first element is /search
				if (string.Compare(screenName, TWITTER_SEARCH_URL_PATH, ignoreCase: true) == 0)
				{
					if (urlElements.Count == 2)
					{
						// This is a search for a fixed term. Presumably there is no subpage (e.g. /realtime)
						query = urlElements[1];
					}
					else if (urlElements.Count > 2 && string.Compare(urlElements[1], "realtime", true) == 0)
					{
						// This is a real time search
						query = urlElements[2];
					}
					else
					{
						return null;
					}

					return new TwitterContext { IsProfilePage = false, Query = HttpUtility.UrlDecode(query), LoggedInUserScreenName = loggedInUserScreenName };
				}

				// Favorites path is different in new UI - has form /[screen-name]/favorites
				if (string.Compare(urlElements[TWITTER_PROFILE_USERNAME_INDEX], TWITTER_FAVORITES_URL_PATH, ignoreCase: true) == 0)
				{
					// A bare /favorites is taken as the logged-in user's favorites. Inserting the
					// scraped name moves "favorites" to index 1, where the check below matches it.
					urlElements.Insert(TWITTER_PROFILE_USERNAME_INDEX, loggedInUserScreenName);
					screenName = urlElements[TWITTER_PROFILE_USERNAME_INDEX];
				}


				// /{name} alone is the user timeline.
				if (urlElements.Count == 1)
				{
					return new TwitterContext { IsProfilePage = true, ScreenName = screenName, ProfilePage = TwitterProfilePage.UserTimeline, LoggedInUserScreenName = loggedInUserScreenName };
				}
                string page = urlElements[TWITTER_PROFILE_PAGE_INDEX];

            // /{name}/with_replies is the user timeline with replies kept.
            if (string.Compare(page, "with_replies", ignoreCase: true) == 0)
            {
                return new TwitterContext { IsProfilePage = true, ScreenName = screenName, ProfilePage = TwitterProfilePage.UserTimeline, LoggedInUserScreenName = loggedInUserScreenName, WithReplies = true };
            }

                // Case-sensitive, unlike the following and favorites checks.
                if (INVALID_USER_PROFILE_ELEMENTS.Contains(page))
				{
					return null;
				}

                if (string.Compare(page, TWITTER_FOLLOWING_URL_PATH, ignoreCase: true) == 0)
                    return null;

                if (string.Compare(page, TWITTER_FAVORITES_URL_PATH, ignoreCase: true) == 0)
                {
                    return new TwitterContext { IsProfilePage = true, ScreenName = screenName, ProfilePage = TwitterProfilePage.Favourite, LoggedInUserScreenName = loggedInUserScreenName };
                }

                // list urls come in these forms
                // e.g.
                // 1 https://twitter.com/{ username }/lists/{ list name }
                // urlElements would be [0] { username } [1] lists [2] { list name }
                // 2 https://twitter.com/{ username }/{ list name }
                // urlElements would be [0] { username } [1] { list name }
                // 3 https://twitter.com/{ username }/lists
                // it will be ignored because the {list name} is missing
                bool isListsUrl = (urlElements.Count == 3 && urlElements[TWITTER_PROFILE_PAGE_INDEX].ToLower() == "lists")
                    || (urlElements.Count == 2 && urlElements[TWITTER_PROFILE_PAGE_INDEX].ToLower() != "lists");
                // Any remaining single subpage is read as a list name, and /{name}/lists/{list} as
                // a list too. Every other shape returns null.
                if (isListsUrl)
                {
                    return new TwitterContext { IsProfilePage = true, ScreenName = screenName, ProfilePage = TwitterProfilePage.List, ListName = urlElements.Count == 2 ? urlElements[TWITTER_PROFILE_PAGE_INDEX]: urlElements[TWITTER_PROFILE_SUBPAGE_INDEX], LoggedInUserScreenName = loggedInUserScreenName};
                } 
			}
			return null;
		}

		/// <summary>
		/// Scrape Current User from markup
		/// </summary>
		/// <param name="aDocument"></param>
		/// <returns></returns>
        private static string ScrapeScreenName(HtmlDocument aDocument)
        {
            Regex screenNameRegex = new Regex(CURRENT_USER_SCREENNAME_PATTERN, RegexOptions.IgnoreCase);
            var match = screenNameRegex.Match(aDocument.DocumentNode.OuterHtml);
            if (match.Success)
            {
                // match.Groups[1] - (&quot; or ")
                // match.Groups[2] - (screenName or currentUserScreenName)
                // match.Groups[3] - (&quot; or ")
                // match.Groups[4] - (&quot; or ")
                // match.Groups[5] - (the actual screen name of logged in users, it could also be an empty string)
                // match.Groups[6] - (&quot; or ")
                return match.Groups[5].Value;
            }
            return null;
        }
	}
}
