/*
 * Turns a browser location and its page HTML into a LinkedInContext for a group or for a single
 * group post, or returns null when the URL fits neither shape. The host must have a dot-separated
 * label equal to linkedin. The path elements then choose between a group page identified by a gid
 * query parameter and a post URL whose last element yields both the group and post IDs. For either
 * shape, the logged-in user ID is read from the page text.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using ExtensionMethods;
    using HtmlAgilityPack;

    public class LinkedInUrlMapper
    {
        // URL Index defines positions of URL parameters
        // Examples:
        // http://LinkedIn.com/group?gid=XXX
        // http://LinkedIn.com/group/1843691
        // http://LinkedIn.com/group/4121275/category/5099739

        private const int URL_GROUP_PATH_INDEX = 0;
        private const int URL_GROUP_ID_INDEX = 1;

        /// <summary>
        /// Prefix used to build post IDs; see the conversion at the end of the post branch.
        /// </summary>
        private const string POST_ID_FORMAT = "g-{0}";

        public static LinkedInContext GetContext(Uri aLocation, HtmlDocument aDocument)
        {
            // Determine whether it is Linkedin URL
            var LinkedInUrlElements = aLocation.Host.Split('.');
            if (LinkedInUrlElements.FirstOrDefault(s => string.Compare(s, "linkedin", StringComparison.OrdinalIgnoreCase) == 0) != null)
            {
                var elements = aLocation.GetUrlElements();
                // Group shape: exactly two path elements, where the first, with any query part
                // removed, equals grp.
                if (elements.Count == 2 &&
                    String.Compare(elements[URL_GROUP_PATH_INDEX].Split('?')[0], "grp", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // There should be a query parameter for group
                    if (string.IsNullOrEmpty(aLocation.Query))
                    {
                        return null;
                    }

                    // https://www.Linkedin.com/groups/
                    var context = new LinkedInContext { LoggedInUserId = GetLoggedInUserId(aDocument) };
                    // GroupID
                    var query = aLocation.Query.Substring(1);
                    // Substring(1) drops the leading '?' before the query string is parsed.
                    var queryItems = HttpUtility.ParseQueryString(query);
                    // The gid key is matched without regard to case; if it is absent, control
                    // falls through, and with two elements the post check fails, so null is
                    // returned.
                    bool idParamExists = queryItems.AllKeys.Any(k => string.Compare(k, "gid", StringComparison.OrdinalIgnoreCase) == 0);
                    if (idParamExists)
                    {
                        context.GroupId = queryItems["gid"];
                        return context;
                    }
                }

                // https://www.Linkedin.com/groups/489074/posts/5683408178012844037?trk=groups_guest_post_title
                if (elements.Count == 3 &&
                    String.Compare(elements[1], "post", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // There should be a query parameter for Post
                    var postId = elements[2].Split('?')[0];

                    // Guards against an empty last element, for example one that is only a query
                    // part.
                    if (string.IsNullOrEmpty(postId))
                    {
                        return null;
                    }

                    // https://www.Linkedin.com/groups/
                    var context = new LinkedInContext { LoggedInUserId = GetLoggedInUserId(aDocument) };
                    // GroupID
                    context.GroupId = postId.Split('-')[0];
                    // Example: a last element of 123-456 gives GroupId 123 and PostId g-123-S-456.
                    context.PostId = string.Format(POST_ID_FORMAT, postId.Replace("-", "-S-"));
                    return context;
                }

                return null;
            }

            return null;
        }

        private static string GetLoggedInUserId(HtmlDocument aDocument)
        {
            // Takes the digits after user_id and a colon in the page text. It returns null when
            // there is no match, and an empty string when no digits follow the colon.
            Match match = Regex.Match(aDocument.DocumentNode.InnerText, "user_id\\s*:\\s*([0-9]*)");
            return match.Success ? match.Groups[1].Value : null;
        }
    }
}
