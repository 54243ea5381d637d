using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
	/// <summary>
	/// Reads hashtags, mentions and retweeted users out of a tweet's text, for tweets that come without entities.
	/// </summary>
	public static class TwitterDataExtractor
	{
		/// <summary>
		/// The lookbehind skips '#' after a word character or '&amp;', so "a#b" and entities like
		/// "&amp;#39;" give no hashtag.
		/// </summary>
		private static readonly Regex HASHTAG_PATTERN = new Regex(@"(?<![\w&])#(\w+)", RegexOptions.Compiled);

		/// <summary>
		/// A screen name has at most 15 characters, so a longer run yields its first 15;
		/// "mail@host" gives none.
		/// </summary>
		private static readonly Regex MENTION_PATTERN = new Regex(@"(?<![\w@])@(\w{1,15})", RegexOptions.Compiled);

		private static readonly Regex RETWEET_PATTERN = new Regex(@"\bRT\s*@(\w{1,15})", RegexOptions.Compiled);

		/// <summary>
		/// The hashtags of the text, without their '#'.
		/// </summary>
		public static List<string> ExtractHashtags(string aText)
		{
			return Extract(HASHTAG_PATTERN, aText);
		}

		/// <summary>
		/// The screen names mentioned in the text, without their '@'.
		/// </summary>
		public static List<string> ExtractMentions(string aText)
		{
			return Extract(MENTION_PATTERN, aText);
		}

		/// <summary>
		/// The screen name of the user who first tweeted a retweeted text: for "RT @user2: RT @user1: text" that is user1.
		/// </summary>
		/// <returns>The screen name, or null when the text is no retweet.</returns>
		public static string ExtractOriginalTwitterUser(string aText)
		{
			List<string> retweetedUsers = Extract(RETWEET_PATTERN, aText);
			// Each retweet prefixes its own "RT @", so the last match is the earliest author.
			return retweetedUsers.Count > 0 ? retweetedUsers[retweetedUsers.Count - 1] : null;
		}

		private static List<string> Extract(Regex aPattern, string aText)
		{
			var found = new List<string>();
			// Null or empty text gives an empty list, never null.
			if (!string.IsNullOrEmpty(aText))
			{
				foreach (Match match in aPattern.Matches(aText))
				{
					found.Add(match.Groups[1].Value);
				}
			}
			return found;
		}
	}
}
