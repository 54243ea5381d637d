/*
 * Captures a Facebook user, page or group wall into a web data package as one table of posts,
 * comments and author details. GetData authenticates and fetches the wall object. It then pages
 * through wall posts, writing the dataset header once, each page's rows as they arrive, and a
 * footer at the end. GetFacebookContext resolves a browser URL into a page or group object id, and
 * IsGroupsOrPage uses it to decide whether a location can be captured. When a call returns the
 * OAuth error code, the stored credentials are dropped, authentication runs again and the call is
 * repeated. The seen-post set and the counters belong to the instance and are reset at the start
 * of each GetData call, so concurrent captures on one instance would share them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO;
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;
using ZENMEREX.NCapture.IE.Extension.Properties;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// Drives one capture at a time through the proxy and the authentication service, turning
    /// service responses into dataset rows and package calls.
    /// </summary>
    public class FacebookServiceManager
    {
        /// <summary>
        /// Every Graph request goes through this proxy; the authentication service is built over
        /// the same instance, so both see the same access-token state.
        /// </summary>
        private readonly IFacebookServiceProxy myFacebookServiceProxy;
        private readonly IFacebookAuthenticationService myAuthenticationService;

        /// <summary>
        /// Ids of posts already written during the current GetData call; a post that appears again
        /// on a later page is skipped instead of producing a second row.
        /// </summary>
        private readonly HashSet<string> myCollectedPosts = new HashSet<string>();
        
        /// <summary>
        /// Number of posts and comments turned into rows so far, shown in the progress message
        /// after each page.
        /// </summary>
        private int myPostsCount;
        private int myCommentsCount;

        /// <summary>
        /// Builds its own proxy from the resource provider and rejects a null provider; the
        /// authentication provider is passed through unchecked.
        /// </summary>
        public FacebookServiceManager(IResourceProvider aResourceProvider, IAuthenticationProvider anAuthenticationProvider)
        {
            if (aResourceProvider == null) throw new ArgumentNullException("aResourceProvider");
            myFacebookServiceProxy = new FacebookServiceProxy(aResourceProvider);
            myAuthenticationService = new FacebookAuthenticationService(myFacebookServiceProxy, anAuthenticationProvider);
        }

        /// <summary>
        /// Uses a supplied proxy instead of building one; a null proxy is rejected.
        /// </summary>
        public FacebookServiceManager(IFacebookServiceProxy aFacebookServiceProxy, IAuthenticationProvider anAuthenticationProvider)
        {
            if (aFacebookServiceProxy == null) throw new ArgumentNullException("aFacebookServiceProxy");
            myFacebookServiceProxy = aFacebookServiceProxy;
            myAuthenticationService = new FacebookAuthenticationService(myFacebookServiceProxy, anAuthenticationProvider);
        }

        /// <summary>
        /// Authenticates, loads the wall object, then requests pages of posts until there is no
        /// next page, a non-OK empty page arrives, or cancellation is requested. Rows are streamed
        /// to the package page by page. Failures are raised as exceptions once the loop ends:
        /// AuthenticationException, ApplicationException, or FacebookUserPostRequestException.
        /// </summary>
        public void GetData(FacebookContext aFacebookContext, IWebDataPackage aPackage, INotificationToken aNotificationToken)
        {
            // Reset the per-capture state so a second call on the same instance neither skips
            // posts seen in the first call nor continues its counts.
            myCollectedPosts.Clear();
            myPostsCount = 0;
            myCommentsCount = 0;

            if (!myAuthenticationService.Authenticate(aFacebookContext, aNotificationToken))
                throw new AuthenticationException(Resources.FacebookCollector_AuthenticationFailed_Message);

            aNotificationToken.UpdateProgressMessage(Resources.FacebookCaptureProgress_CaptureWallInfo);

            // A BadRequest carrying the OAuth code means the token was rejected. The request is
            // repeated once with fresh credentials, and the second response is used whatever its
            // outcome.
            FacebookServiceResponse response = myFacebookServiceProxy.GetFacebookObject(aFacebookContext);
            if (response.StatusCode == HttpStatusCode.BadRequest
                && response.ErrorDetail != null
                && response.ErrorDetail.Code == OAuthExceptionCode)
            {
                myAuthenticationService.InvalidateCredentials(aFacebookContext.LoggedInUsertId);
                if (!myAuthenticationService.Authenticate(aFacebookContext, aNotificationToken))
                    throw new AuthenticationException(Resources.FacebookCollector_AuthenticationFailed_Message);

                response = myFacebookServiceProxy.GetFacebookObject(aFacebookContext);
            }

            aNotificationToken.UpdateProgressMessage(Resources.FacebookCaptureProgress_CapturePost);

            // Created lazily on the first non-empty page, so a wall with no posts writes no header
            // and ends up on the IsEmpty or error branches below.
            WebDataSet aWebDataSet = null;
            if (response.FacebookObject != null)
            {
                SetMetaData(aPackage, response.FacebookObject);

                // An empty page URL asks the proxy for the first page; later iterations use the
                // NextPageUrl of the previous response.
                var currentPage = string.Empty;
                // Passed by ref, so the proxy can change the page size used for the following
                // requests.
                var numPosts = 100;
                // Cancellation is only checked between pages; rows already saved stay in the
                // package.
                while (!aNotificationToken.CancellationPending)
                {
                    response = myFacebookServiceProxy.GetWallPosts(aFacebookContext, currentPage, aNotificationToken, ref numPosts);
                    if (response.Posts.Count > 0)
                    {
                        if (aWebDataSet == null)
                        {
                            aWebDataSet = CreateDataSet();
                            aPackage.SaveDatasetHeader(aWebDataSet.Columns);
                        }

                        BuildDatasetRows(aWebDataSet, response.Posts);
                        aPackage.SaveDatasetRows(aWebDataSet);
                        // Rows are cleared after each save so every page's rows are written
                        // exactly once while the column set is kept for the next page.
                        aWebDataSet.Rows.Clear();

                        // The first message is always formatted with zeros; only the second
                        // carries the running post and comment counts.
                        aNotificationToken.UpdateProgressMessage(
                            string.Format(Resources.FacebookCaptureProgress_ProgressUpdateMessage1, 0, 0),
                            string.Format(Resources.FacebookCaptureProgress_ProgressUpdateMessage2, myPostsCount, myCommentsCount));

                    }
                    else
                    {
                        // An empty page with the OAuth error invalidates the credentials. Only
                        // when a page URL exists is the token refreshed and the same page
                        // requested again. On the first page the code falls through to
                        // NextPageUrl, which ends the loop if empty and leaves the BadRequest
                        // status for the error handling below.
                        if (response.StatusCode == HttpStatusCode.BadRequest
                            && response.ErrorDetail != null
                            && response.ErrorDetail.Code == OAuthExceptionCode)
                        {
                            myAuthenticationService.InvalidateCredentials(aFacebookContext.LoggedInUsertId);
                            if (!string.IsNullOrEmpty(currentPage))
                            {
                                if (!myAuthenticationService.Authenticate(aFacebookContext, aNotificationToken))
                                    throw new AuthenticationException(Resources.FacebookCollector_AuthenticationFailed_Message);

                                // Swaps the token embedded in the next-page URL for the fresh one,
                                // for example access_token=OLD&limit=100 becomes
                                // access_token=NEW&limit=100. If no token is found, continue
                                // requests the same URL unchanged.
                                Match match = Regex.Match(currentPage, @"access_token=([^&]+)");
                                if (!match.Success) continue;
                                currentPage = currentPage.Replace(match.Groups[1].Value, aFacebookContext.OAuthAccessToken);
                                continue;
                            }
                        }
                        else if (response.StatusCode != HttpStatusCode.OK) break;
                    }

                    // Reached after a non-empty page and after an empty page with OK status; an
                    // empty or missing next-page URL ends the capture.
                    currentPage = response.NextPageUrl;
                    if (string.IsNullOrEmpty(currentPage)) break;
                }
            }

            // With rows written, the dataset is closed with a footer. With no rows, an OK status
            // marks the package as empty, 500, 502 and 503 raise a server-error message, and any
            // other status is turned into an error message.
            if (aWebDataSet != null)
            {
                aPackage.SaveDatasetFooter();
            }
            else if (response.StatusCode == HttpStatusCode.OK)
            {
                aPackage.IsEmpty = true;
            }
            else if(response.StatusCode == HttpStatusCode.InternalServerError
                || response.StatusCode == HttpStatusCode.BadGateway
                || response.StatusCode == HttpStatusCode.ServiceUnavailable )
                    throw new ApplicationException(Resources.ErrorDialog_FacebookServerError);
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                // For groups, the fixed group-capture message replaces the service's own text.
                // Without error text, the inner exception's message is used. If neither yields
                // text, the method returns without throwing and without marking the package empty.
                string message = string.Empty;
                if (response.ErrorDetail != null && response.ErrorDetail.Message.Length > 0)
                    message = aFacebookContext.ObjectType == FacebookObjectType.Group ? 
                        Resources.FacebookCapture_GroupCaptureFailed
                        : response.ErrorDetail.Message;

                if (message.Length == 0 && response.InnerException != null)
                    message = response.InnerException.Message;

                if (message.Length > 0)
                {
                    // The AllowUserRetry code gets its own exception type so callers can tell it
                    // apart from other failures.
                    if(response.ErrorDetail!=null && response.ErrorDetail.Code == AllowUserRetry)
                        throw new FacebookUserPostRequestException(message);
                    else
                        throw new ApplicationException(message);
                }
            }
        }

        /// <summary>
        /// Resolves a browser location into the object id and type of a page or group, creating a
        /// context when none is given. Returns the context for a page or a public group and null
        /// otherwise, even though FacebookLocation has already been written to the context by then.
        /// </summary>
        public FacebookContext GetFacebookContext(FacebookContext facebookContext, System.Uri location, string title, INotificationToken aNotificationToken)
        {
            if (facebookContext == null)
            {
                facebookContext = new FacebookContext();
            }

            if (!myAuthenticationService.Authenticate(facebookContext, aNotificationToken))
                throw new AuthenticationException(Resources.FacebookCollector_AuthenticationFailed_Message);

            // Same OAuth invalidate, re-authenticate and retry-once pattern as in GetData, applied
            // to the page lookup for the full URL.
            FacebookServiceResponse response = myFacebookServiceProxy.GetPageInfo(facebookContext, location.ToString());
            if (response.StatusCode == HttpStatusCode.BadRequest
                && response.ErrorDetail != null
                && response.ErrorDetail.Code == OAuthExceptionCode)
            {
                myAuthenticationService.InvalidateCredentials(facebookContext.LoggedInUsertId);
                if (!myAuthenticationService.Authenticate(facebookContext, aNotificationToken))
                    throw new AuthenticationException(Resources.FacebookCollector_AuthenticationFailed_Message);

                response = myFacebookServiceProxy.GetPageInfo(facebookContext, location.ToString());
            }

            PageInfo pageInfo = response.pageInfo;
            facebookContext.FacebookLocation = location.AbsoluteUri;
            if (pageInfo != null)
            {
                // A location that resolves directly to a page is accepted at once; anything else
                // is tried as a group.
                if (pageInfo.Metadata.Type == "page")
                {
                    facebookContext.ObjectId = pageInfo.Id;
                    facebookContext.ObjectType = FacebookObjectType.Page;
                    return facebookContext;
                }

                var paths = location.GetUrlElements();
                // Group URLs need at least two path elements, one of them "groups"; the group is
                // then found by the page title rather than by the URL.
                if (paths.Count > 1 && paths.Contains("groups"))
                {
                    GroupInfo groupInfo = myFacebookServiceProxy.GetPublicGroupId(facebookContext.OAuthAccessToken, title);
                    // No public group matches the title, so the location cannot be captured.
                    if (groupInfo == null) return null;

                    response = myFacebookServiceProxy.GetPageInfo(facebookContext, groupInfo.groupId);
                    pageInfo = response.pageInfo;
                    // The id returned by the group search is looked up again, and only accepted if
                    // the service reports its type as "group".
                    if (pageInfo != null && pageInfo.Metadata.Type == "group")
                    {
                        facebookContext.ObjectId = pageInfo.Id;
                        facebookContext.ObjectType = FacebookObjectType.Group;
                        return facebookContext;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rejects locations whose path is empty, starts with a site section from the list below,
        /// or is a two-element friends path such as name/friends. Otherwise it resolves the context
        /// when none is given and accepts only a page or group. A resolved context is only local to
        /// this method and is not handed back to the caller. The lookup runs with a null
        /// notification token.
        /// </summary>
        public bool IsGroupsOrPage(FacebookContext facebookContext, System.Uri location, string title)
        {
            var urls = location.GetUrlElements();
            if (urls.Count == 0) return false;
            // Only the first path element is checked, with any query string cut off; List.Contains
            // compares case-sensitively.
            if (INVALID_FACEBOOK_USERNAME_ELEMENTS.Contains(urls[0].Split('?')[0])) return false;
            if (urls.Count == 2 && string.Compare(urls[1], "friends", StringComparison.OrdinalIgnoreCase) == 0) return false;
            // A context that is passed in is trusted as is; only its ObjectType is checked.
            if (facebookContext == null)
            {
                facebookContext = GetFacebookContext(facebookContext, location, title, null);
            }

            return facebookContext != null &&
                    (facebookContext.ObjectType == FacebookObjectType.Group
                    || facebookContext.ObjectType == FacebookObjectType.Page);

        }

        /// <summary>
        /// Adds one row per new post, followed by rows for its comment tree, and advances the post
        /// counter only for posts not seen earlier in this capture.
        /// </summary>
        private void BuildDatasetRows(WebDataSet aDataSet, IEnumerable<Post> aPostList)
        {
            foreach (var post in aPostList)
            {
                if (myCollectedPosts.Contains(post.Id))
                    continue;

                myCollectedPosts.Add(post.Id);
                myPostsCount++;
                // Every post is expected to have at least one attachment; the first supplies the
                // link, title and media type cells.
                Attachment attachment = post.Attachments.Data[0];
                WebDataSetRow row = aDataSet.GetNewRow();
                row[Resources.FacebookDataSet_Column_PostID] = post.Id;
                row[Resources.FacebookDataSet_Column_PostedByUsername] = post.FromUser != null ? post.FromUser.Name : null;
                row[Resources.FacebookDataSet_Column_Post] = post.Message;
                row[Resources.FacebookDataSet_Column_Link] = attachment.UrlUnshimmed;
                row[Resources.FacebookDataSet_Column_LinkName] = attachment.Title;
                row[Resources.FacebookDataSet_Column_LinkCaption] = attachment.Title;
                row[Resources.FacebookDataSet_Column_LinkDescription] = post.LinkDescription;
                row[Resources.FacebookDataSet_Column_Video] = post.Source;
                row[Resources.FacebookDataSet_Column_Type] = attachment.MediaType;
                row[Resources.FacebookDataSet_Column_CreatedTime] = FacebookDataConverter.ToDateTime(post.CreatedTime);
                row[Resources.FacebookDataSet_Column_UpdatedTime] = FacebookDataConverter.ToDateTime(post.UpdatedTime);
                PopulateUserDetail(row, post.FromUser);

                // A photo already stored on disk is embedded as Base64 text in the Picture column;
                // if the file cannot be read, the cell is set to null and the capture continues.
                if (post.Photo != null && !string.IsNullOrEmpty(post.Photo.LocalPath))
                {
                    string data;
                    try
                    {
                        var buffer = File.ReadAllBytes(post.Photo.LocalPath);
                        data = Convert.ToBase64String(buffer);
                    }
                    catch
                    {
                        data = null;
                    }

                    row[Resources.FacebookDataSet_Column_Picture] = data;
                }

                // Tagged and Likes cells are left unset when the post carries no such data.
                if (post.ToUsers != null)
                {
                    row[Resources.FacebookDataSet_Column_Tagged] = DataConverter.ToString(post.ToUsers.Data, ", ");
                }

                if (post.Likes != null)
                {
                    row[Resources.FacebookDataSet_Column_Likes] = post.Likes;
                }

                aDataSet.AddRow(row);
                // Comment rows are added right after their post row, so a post and its comments
                // stay together in each saved page.
                AddRowsForComments(aDataSet, post);
            }
        }

        /// <summary>
        /// Skips the comment walk when the post reports no comments.
        /// </summary>
        private void AddRowsForComments(WebDataSet aWebDataSet, Post aPost)
        {
            if (!aPost.HasComments) return;
            AddRowsForComments(aWebDataSet, aPost.Comments, aPost.Id);
        }

        /// <summary>
        /// Walks a comment tree depth-first and adds one row per comment with the post id and, for
        /// replies, the id of the comment replied to. For example, post P with comment C1 that has
        /// reply R1 yields rows P, C1 with no parent, then R1 with parent C1.
        /// </summary>
        private void AddRowsForComments(WebDataSet aWebDataSet, ObjectList<Comment> aComments, string aPostId, string aParentCommentId = null)
        {
            if (aComments == null || aComments.Data == null || aComments.Data.Count == 0) return;
            aComments.Data.ForEach(comment =>
                {
                    myCommentsCount++;
                    var row = aWebDataSet.GetNewRow();
                    row[Resources.FacebookDataSet_Column_PostID] = aPostId;
                    row[Resources.FacebookDataSet_Column_CommentID] = comment.Id;
                    row[Resources.FacebookDataSet_Column_Commenter] = comment.FromUser != null ? comment.FromUser.Name : null;
                    row[Resources.FacebookDataSet_Column_CommentText] = comment.Message;
                    row[Resources.FacebookDataSet_Column_CommentLikes] = comment.LikeCount;
                    row[Resources.FacebookDataSet_Column_CommentTime] = FacebookDataConverter.ToDateTime(comment.CreatedTime);
                    if (!string.IsNullOrEmpty(aParentCommentId))
                        row[Resources.FacebookDataSet_Column_ParentId] = aParentCommentId;
                    PopulateUserDetail(row, comment.FromUser);
                    aWebDataSet.AddRow(row);

                    // The comment's id is passed down as parent only when it has replies; with
                    // none, the recursive call returns at once on the empty list.
                    string commentId = null;
                    ObjectList<Comment> subComments = comment.Comments;
                    if (subComments != null && subComments.Data != null && subComments.Data.Count > 0)
                        commentId = comment.Id;

                    AddRowsForComments(aWebDataSet, comment.Comments, aPostId, commentId);
                });
        }

        /// <summary>
        /// Defines the fixed column set in output order: post columns, then comment columns, then
        /// author profile columns, then ParentID. Each column pairs a resource display name with a
        /// fixed key, an analysis type (Codable for free text and pictures) and a data type. Every
        /// row key used in this class must match one of these columns.
        /// </summary>
        private static WebDataSet CreateDataSet()
        {
            WebDataSet aWebDataSet = new WebDataSet();
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_PostID, "ID", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_PostedByUsername, "Username", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Post, "Content", AnalysisType.Codable, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Tagged, "Tagged", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Picture, "Picture", AnalysisType.Codable, DataType.Image));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Link, "Link", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_LinkName, "LinkName", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_LinkCaption, "LinkCaption", AnalysisType.Codable, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_LinkDescription, "LinkDescription", AnalysisType.Codable, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Video, "Video", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Type, "Type", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Likes, "Likes", AnalysisType.Classifying, DataType.Integer));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_CreatedTime, "CreatedTime", AnalysisType.Classifying, DataType.DateTime));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_UpdatedTime, "UpdatedTime", AnalysisType.Classifying, DataType.DateTime));

            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_CommentID, "CommentID", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Commenter, "CommenterUsername", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_CommentText, "CommentText", AnalysisType.Codable, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_CommentLikes, "CommentLikes", AnalysisType.Classifying, DataType.Integer));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_CommentTime, "CommentTime", AnalysisType.Classifying, DataType.DateTime));

            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Gender, "Gender", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Birthday, "DateOfBirth", AnalysisType.Classifying, DataType.DateTime));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Location, "Location", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_RelationshipStatus, "RelationshipStatus", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Religion, "Religion", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_Hometown, "Hometown", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_PageCategory, "PageCategory", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_PageLikes, "PageLikes", AnalysisType.Classifying, DataType.Integer));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_GeoCode, "Coordinates", AnalysisType.Classifying, DataType.Text));
            aWebDataSet.AddColumn(new WebDataSetColumn(Resources.FacebookDataSet_Column_ParentId, "ParentID", AnalysisType.Classifying, DataType.Text));

            return aWebDataSet;
        }

        /// <summary>
        /// Fills the author profile columns for a post or comment row. Without an author, only
        /// PageLikes is set to 0 and Coordinates to an empty string, and the other profile cells
        /// stay unset.
        /// </summary>
        private static void PopulateUserDetail(WebDataSetRow aRow, FacebookObject aUser)
        {
            if (aUser != null)
            {
                aRow[Resources.FacebookDataSet_Column_Gender] = aUser.Gender;
                aRow[Resources.FacebookDataSet_Column_Birthday] = FacebookDataConverter.ToDate(aUser.Birthday);
                aRow[Resources.FacebookDataSet_Column_Location] = FacebookDataConverter.ToString(aUser.Location);
                aRow[Resources.FacebookDataSet_Column_RelationshipStatus] = aUser.RelationshipStatus;
                aRow[Resources.FacebookDataSet_Column_Religion] = aUser.Religion;
                aRow[Resources.FacebookDataSet_Column_Hometown] = FacebookDataConverter.ToString(aUser.Hometown);
                aRow[Resources.FacebookDataSet_Column_PageCategory] = aUser.Category;
                aRow[Resources.FacebookDataSet_Column_PageLikes] = aUser.FanCount;
                if (aUser.Coordinate != null)
                {
                    aRow[Resources.FacebookDataSet_Column_GeoCode] = aUser.Coordinate.ToString();
                }

            }
            else
            {
                aRow[Resources.FacebookDataSet_Column_PageLikes] = 0;
                aRow[Resources.FacebookDataSet_Column_GeoCode] = "";
            }
        }

        /// <summary>
        /// Labels the package with the kind of wall and the wall object's name; an object type
        /// outside User, Page and Group leaves the label as an empty string.
        /// </summary>
        private static void SetMetaData(IWebDataPackage aPackage, FacebookObject aUser)
        {
            string dataType = string.Empty;
            switch (aUser.GetObjectType())
            {
                case FacebookObjectType.User:
                    dataType = "User Wall";
                    break;
                case FacebookObjectType.Page:
                    dataType = "Page Wall";
                    break;
                case FacebookObjectType.Group:
                    dataType = "Group Wall";
                    break;
            }

            aPackage.Metadata["dataType"] = dataType;
            aPackage.Metadata["dataIdentifier"] = aUser.Name;
        }

        /// <summary>
        /// First path elements that name site sections rather than a profile, page or group; a URL
        /// starting with one of them is never treated as capturable.
        /// </summary>
        private static readonly List<string> INVALID_FACEBOOK_USERNAME_ELEMENTS = new List<string>
                                                                                     {
                                                                                         "mobile",
                                                                                         "find-friends",
                                                                                         "badges",
                                                                                         "directory",
                                                                                         "advertising",
                                                                                         "careers",
                                                                                         "about",
                                                                                         "legal",
                                                                                         "settings",
                                                                                         "lists",
                                                                                         "games",
                                                                                         "notes",
                                                                                         "events",
                                                                                         "messages",
                                                                                         "bookmarks",
                                                                                         "feeds",
                                                                                         "help",
                                                                                         "photo.php",
                                                                                         "photo_stream"
                                                                                     };

        /// <summary>
        /// Error code that, together with a BadRequest status, marks a rejected OAuth token and
        /// triggers credential invalidation and one re-authentication.
        /// </summary>
        public const string OAuthExceptionCode = "190";
        /// <summary>
        /// Error code that makes GetData throw FacebookUserPostRequestException instead of
        /// ApplicationException.
        /// </summary>
        public const string AllowUserRetry = "AllowUserRetry";
    }
}
