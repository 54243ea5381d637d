using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// Get facebook context for given url.
    /// </summary>
    public class FacebookUrlMapper
    {
        
        /// <summary>
        /// Not all names can be used as facebook usernames. This list contains names which
        /// cannot be used and if facebook url is of that form we shouldn't continue as they
        /// correspond to static pages.
        /// </summary>
        static readonly List<string> 
            INVALID_FACEBOOK_USERNAME_ELEMENTS = new List<string> 
                                                 {
                                                    "mobile", 
                                                    "find-friends", "badges", "directory", "advertising",
                                                    "careers",  "about", "legal", "settings", "lists",
                                                    "games", "notes", "events", "messages", "bookmarks", 
                                                    "feeds", "help", "photo.php", "photo_stream"                                                   
                                                 };

        private const string PAGE_OR_PROFILE_META = "al:android:url";

        /// <summary>
        /// Gets the context for given url.
        /// </summary>
        /// <param name="aLocation">The location.</param>
        /// <param name="aDocument">The preloaded (html) document. We use this for some additional checks</param>
        /// <returns></returns>
        public static FacebookContext GetContext(Uri aLocation, HtmlDocument aDocument)
        {
            var hostEntries = aLocation.Host.Split('.');
            // Matches when any dot-separated host label equals "facebook", ignoring case. For
            // example, "m.facebook.com" splits into m / facebook / com and passes.
            if (hostEntries.FirstOrDefault(s => String.Compare(s, "facebook", StringComparison.OrdinalIgnoreCase) == 0) == null)
            {
                return null;
            }
            var urlElements = aLocation.GetUrlElements();
           
            var loggedInUserId = GetLoggedInUserId(aDocument);

            if (urlElements.Count == 0)
            {              
                //account for newer version of fb (2013) where profile and page are the same - root url will have pagelet_wall
                if (aDocument.GetElementbyId("pagelet_wall") != null) 
                {
                    // Root URL: the id comes from the app-link meta tag, with the logged-in user
                    // id as the fallback.
                    return new FacebookContext
                    {
                        ObjectType = FacebookObjectType.User,
                        ObjectId = GetObjectId(aDocument, loggedInUserId),
                        LoggedInUsertId = loggedInUserId
                    };                    
                }
                return null;
            }

            //could be just random name, mobile, developers etc, etc
            if (INVALID_FACEBOOK_USERNAME_ELEMENTS.Contains(urlElements[0].Split('?')[0]))
            {
                return null;
            }

            //this is a special case - different structure
            if (String.Compare(urlElements[0], "groups", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Two elements is groups/name. Three is accepted only when the third element is a
                // bare query starting with '?'.
                if (urlElements.Count == 2 || (urlElements.Count == 3 && urlElements[2].StartsWith("?")))
                {
                    //https://www.facebook.com/groups/groupname/ 
                    //https://www.facebook.com/groups/groupname/?ref=br_tf

                     //might be friendly name in url, if so get actual id
                    var id = ScrapeGroupId(aDocument);

                    return new FacebookContext
                    {
                        ObjectType = FacebookObjectType.Group,
                        ObjectId = !string.IsNullOrEmpty(id) ? id : urlElements[1],
                        LoggedInUsertId = loggedInUserId
                    };
                }
                return null; 
            } 
           
            if (urlElements.Count == 2 && String.Compare(urlElements[1], "friends", StringComparison.OrdinalIgnoreCase) == 0) {
                 //https://www.facebook.com/username/friends
                 return null; 
            }
            
            var closedGroupId = null as string;
            // Length is greater than 1 only when the last element carries a query after '?'.
            // lastElement[0] is then the path part used as a fallback id.
            var lastElement = urlElements[urlElements.Count - 1].Split('?');
            FacebookObjectType urlObjectType = FacebookObjectType.Unspecified;
            if (lastElement.Length > 1)
            {
                var query = lastElement[1];

                var queryParams = HttpUtility.ParseQueryString(query);
                var isGroup = String.Compare(lastElement[0], "group.php", StringComparison.OrdinalIgnoreCase) == 0;
                
                var appId = isGroup ? queryParams.Get("v") : queryParams.Get("sk");

                // For group.php the id comes from "gid"; on any other path it comes from "id". A
                // non-empty value fixes the type to Group or User before the document is
                // consulted.
                closedGroupId = isGroup ? queryParams.Get("gid") : queryParams.Get("id");

                //distinquish between group, user and page at this stage
                //if we got here via groups redirect (matches "group.php") we know its group id
                //if the query contains "id", its a user
                //otherwise its a page - we will check for more defined cases before defaulting to page
                if (!String.IsNullOrEmpty(closedGroupId))
                {
                    urlObjectType = isGroup ?  FacebookObjectType.Group : FacebookObjectType.User;
                }
                else
                {
                    // With no id parameter, the type can only be decided from the page markup.
                    urlObjectType = IsPageOrUrser(aDocument);
                }


                // Once a "v" or "sk" parameter is present, the method always returns here: a
                // context for "wall", null for any other value. It never falls through to the
                // checks below.
                if (appId != null)
                {
                    //only process when user clicked on wall tab. everything else we skip
                    if (String.Compare("wall", appId, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        var id = closedGroupId ?? lastElement[0];
                        return new FacebookContext
                        {
                            ObjectType = urlObjectType,
                            ObjectId = urlObjectType == FacebookObjectType.Group ? id : GetObjectId(aDocument, id),
                            LoggedInUsertId = loggedInUserId
                        };
                    }
                    return null;
                }
            }

          //make sure we did not hit this case https://www.facebook.com/username/friends
            if (IsPageOrUrser(aDocument) == FacebookObjectType.User)
            {
                return null;
            }

            //account for limbo urls like https://www.facebook.com/pagename or https://www.facebook.com/pages/pagename/123456789?
            //final check - based on some elements on the actual page, find if this is 100% page or wall
            if (urlElements.Count == 1 ||  
                (urlElements.Count == 3 && (urlElements[0] == "pages" || urlElements[0] == "people")))
            {
                if (aDocument.GetElementbyId("pagelet_wall") != null || 
                    aDocument.GetElementbyId("pagelet_timeline_main_column") != null) //current (2013 fb)
                {
                    if (urlObjectType == FacebookObjectType.Unspecified)
                    {
                       // For the same document this can only yield Page or Unspecified, so the
                       // returned context may carry ObjectType Unspecified.
                       urlObjectType = IsPageOrUrser(aDocument);  
                    }
                    var id = closedGroupId ?? lastElement[0];
                    return new FacebookContext
                    {
                        ObjectType = urlObjectType,
                        ObjectId = urlObjectType == FacebookObjectType.Group ? id : GetObjectId(aDocument, id),
                        LoggedInUsertId = loggedInUserId

                    };
                }
            }
            
            //simples (obvious?) case: https://www.facebook.com/pagename/wall
            //"wall" check has been done previously
            if (urlElements.Count == 2 &&  IsPageOrUrser(aDocument) == FacebookObjectType.Page)
            {
                return new FacebookContext
                {
                    ObjectType = FacebookObjectType.Page,
                    ObjectId = GetObjectId(aDocument, urlElements[0]),
                    LoggedInUsertId = loggedInUserId
                };
            }
            return null;
        }
 
        /// <summary>
        /// Scrapes the group id - this is to handle groups that have 'friendly' names (vs. 
        /// actual id base url) that the "Report Group" link may exist in a number of states due to user involvement
        /// </summary>
        /// <param name="aDocument">a document.</param>
        /// <returns></returns>
        private static string ScrapeGroupId(HtmlDocument aDocument)
        {
            const string expr = "group_id=[0-9]*";

            // XPath 1.0 has no lower-case(), so translate() folds A-Z to make the text match
            // "report group" case-insensitively. The id is read from the href of the matched
            // node's parent, not from the node itself.
            var aNodes = aDocument.DocumentNode.SelectNodes("//*[translate(text(), 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz') = 'report group']");
            //cover case where the Report Group link exists in the document 
            if (aNodes != null)
            {
                foreach (var aNode in aNodes)
                {                
                    if (aNode.ParentNode != null && aNode.ParentNode.Attributes.Contains("href"))
                    {
                        // Decoding turns "&amp;" back into '&' so ParseQueryString splits the
                        // parameters correctly.
                        var href = HttpUtility.HtmlDecode(aNode.ParentNode.Attributes["href"].Value);
                        var hrefs = href.Split('?');
                        if (hrefs.Length > 1)
                        {
                            var query = hrefs[1];
                            var queryParams = HttpUtility.ParseQueryString(query);
                            //note a key name of "context_id" can also exist - hence finer matching is required
                            var key = queryParams.AllKeys.FirstOrDefault(currentkey => 
                                 (currentkey.StartsWith("id", StringComparison.InvariantCultureIgnoreCase) || 
                                 currentkey.EndsWith("id", StringComparison.InvariantCultureIgnoreCase)) &&
                                 currentkey.Length <= "id".Length + 1);
                            if (key != null)
                            {
                                return queryParams[key];
                            }
                        }
                    }
                }
            }

            //cover case where the Report Group link does not exist in the document (i.e. above) and it's only 
            //accessable by opening a group
            var iosId = GetMetaContent("al:ios:url", aDocument);
            if (!string.IsNullOrEmpty(iosId))
            {
                // Everything after the first '='. For example, "x?id=123" yields "123"; with
                // further '=' characters, only the second piece is kept.
                var ids = iosId.Split('=');
                if (ids.Count() > 1)
                {
                    return ids[1];
                }
            }
            //cover the case where Report Group and iOS Id don't exist in document (e.g. logged out)
            //in this case search for first occurance of "group_id=" and use that to scrape out the id required
            string groupId = null;
            // The quantifier allows zero digits, so a bare "group_id=" yields an empty string
            // rather than null. Only the first match in the whole HTML is used.
            var regex = new Regex(expr);            
            var match = regex.Match(aDocument.DocumentNode.InnerHtml);
            if (match.Success)
            {
                var groupIdParms = match.Value.Split('=');
                if (groupIdParms.Count() > 1)
                {
                    groupId = groupIdParms[1];
                }
            } 
            return groupId;
        }

        /// <summary>
        /// Checks run in order: the app-link meta tag, then the profile-only elements, then the
        /// schema.org itemType. The first decisive result wins.
        /// </summary>
        static FacebookObjectType IsPageOrUrser(HtmlDocument aDocument)
        {
            var aFbUrlType = GetMetaContent(PAGE_OR_PROFILE_META, aDocument);
            //ah ha, <meta property="al:android:url" content="fb://page/239436974465" />
            if (!string.IsNullOrEmpty(aFbUrlType))
            {
                if(aFbUrlType.Contains("/page/"))
                {
                    return FacebookObjectType.Page;    
                }
                else if(aFbUrlType.Contains("/profile/"))
                {
                    return FacebookObjectType.User;    
                } 
            }
            
            //user profile check
            if (aDocument.GetElementbyId("pagelet_main_column_personal") != null ||
                aDocument.GetElementbyId("fb-timeline-cover-name") != null
                ) return FacebookObjectType.User;

            //<div class="fb-page-body"  itemscope itemtype="http://schema.org/Event" role="main" id="mainContainer">
            //Default to page if no other class is specified, the item type says otherwise
            var mainElement = aDocument.GetElementbyId("mainContainer");
            if (mainElement != null)
            {
                var itemType = mainElement.GetAttributeValue("itemType", "");
                if (!string.IsNullOrEmpty(itemType) && itemType.Contains("http://schema.org"))
                {
                    return FacebookObjectType.Page;
                }
            }

            return FacebookObjectType.Unspecified;
        }

        /// <summary>
        /// Gets the object id from newer (2013) markup (if needed instead of page url element)
        /// </summary>
        /// <param name="aDocument">a document.</param>
        /// <param name="aDefaultId">The default id.</param>
        /// <returns></returns>
        static string GetObjectId(HtmlDocument aDocument, string aDefaultId)
        {
            //this is result of speicific options or subscriptions which changed the url structure drastically
            var pageIdString = GetMetaContent(PAGE_OR_PROFILE_META, aDocument);
            if (!string.IsNullOrEmpty(pageIdString))
            {                
                var pageIds = pageIdString.Split('/');
                return pageIds[pageIds.Length - 1];
            }
            return aDefaultId;
        }

        static string GetMetaContent(string aMetaProperty, HtmlDocument aHtmlDocument)
        {
            var aMetaNodes = aHtmlDocument.DocumentNode.SelectNodes("//meta");
            if (aMetaNodes == null)
            {
                return string.Empty;
            }

            foreach (var aMetaNode in aMetaNodes)
            {
                //ah ha, <meta property="al:android:url" content="fb://page/239436974465" />
                var property = aMetaNode.GetAttributeValue("property", "");
                // The first meta tag with this property wins. A matching tag with no content
                // attribute returns an empty string.
                if (!string.IsNullOrEmpty(property) && property == aMetaProperty)
                {
                    return aMetaNode.GetAttributeValue("content", "");
                }
            }

            return string.Empty;
        }

        static string GetLoggedInUserId(HtmlDocument aDocument)
        {
            var aScriptNodes = aDocument.DocumentNode.SelectNodes("//script");
            if (aScriptNodes == null)
            {
                return string.Empty;
            }

            //ah ha - this is ID that is logged in (user id)
            var firstInnerText = aScriptNodes[0].InnerText;          
            var result = Regex.Match(firstInnerText, "\"user\":\"(.*?)\"");
            if (!result.Success)
            {
                return string.Empty;
            }

            return result.Groups[1].Value;
        }
    }
}
