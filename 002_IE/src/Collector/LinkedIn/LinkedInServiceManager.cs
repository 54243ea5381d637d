/*
 * Captures a LinkedIn group's posts and their comments, or one single post, into a table of rows
 * written to a web data package. GetData authenticates and fetches the group details. It then
 * either pages through the group's discussions, streaming a header, then each page's rows, then a
 * footer, or fetches one post's discussions and saves them in one call. BuildDataSetRows turns
 * each post into one row followed by one row per comment. A set of collected post IDs and the post
 * and comment counters are reset at the start of each GetData call and shared across pages. When
 * no dataset was produced, the status of the last response decides whether the package is marked
 * empty or an exception is thrown.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DTO;
    using ExtensionMethods;
    using Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Core;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Properties;

    /// <summary>
    /// Each GetData call resets and then reuses the instance fields below, so two overlapping calls
    /// on one instance would share their de-duplication set and counts.
    /// </summary>
    public class LinkedInServiceManager
    {
        private readonly ILinkedInServiceProxy myLinkedInServiceProxy;
        private readonly ILinkedInAuthenticationService myAuthenticationService;
        /// <summary>
        /// Post IDs already turned into rows during the current GetData run; a post that shows up
        /// again on a later page is recognised here and skipped.
        /// </summary>
        private readonly HashSet<string> myCollectedPosts = new HashSet<string>();
        /// <summary>
        /// Running totals used only for the progress message shown after each page.
        /// </summary>
        private int myPostsCount;
        private int myCommentsCount;

        /// <summary>
        /// Builds its own proxy and hands that same proxy instance to the authentication service,
        /// so both talk to the service through one object.
        /// </summary>
        public LinkedInServiceManager(IAuthenticationProvider anAuthenticationProvider)
        {
            myLinkedInServiceProxy = new LinkedInServiceProxy();
            myAuthenticationService = new LinkedInAuthenticationService(myLinkedInServiceProxy, anAuthenticationProvider);
        }

        /// <summary>
        /// Variant with supplied dependencies; both are required, and a null argument throws
        /// ArgumentNullException.
        /// </summary>
        public LinkedInServiceManager(ILinkedInServiceProxy aLinkedInServiceProxy, ILinkedInAuthenticationService aLinkedInAuthenticationService)
        {
            if (aLinkedInServiceProxy == null)
            {
                throw new ArgumentNullException("aLinkedInServiceProxy");
            }
            if (aLinkedInAuthenticationService == null)
            {
                throw new ArgumentNullException("aLinkedInAuthenticationService");
            }

            myLinkedInServiceProxy = aLinkedInServiceProxy;
            myAuthenticationService = aLinkedInAuthenticationService;
        }

        /// <summary>
        /// An empty PostId on the context selects whole-group capture, otherwise only that post is
        /// captured. Throws AuthenticationException when authentication fails, including after a
        /// re-authentication that follows a 401.
        /// </summary>
        public void GetData(LinkedInContext aLinkedInContext, IWebDataPackage aPackage, INotificationToken aNotificationToken)
        {
            // Per-run state is cleared first so de-duplication and counts never carry over from an
            // earlier capture.
            myCollectedPosts.Clear();
            myPostsCount = 0;
            myCommentsCount = 0;
            var authenticated = myAuthenticationService.Authenticate(aLinkedInContext, aNotificationToken, aLinkedInContext.LoggedInUserId);
            if (!authenticated)
            {
                throw new AuthenticationException(Resources.LinkedIn_AuthenticationFailed_Message);
            }

            aNotificationToken.UpdateProgressMessage(Resources.LinkedInCaptureProgress_CaptureGroupDetails);
            // On a 401 the stored credentials for the user are invalidated, authentication runs
            // again with null as the third argument, and the group request is repeated once. A
            // second failure is not retried here and is left to the status checks at the end.
            var serviceResponse = myLinkedInServiceProxy.GetGroup(aLinkedInContext.GroupId, aLinkedInContext.OAuthCredentials);
            if (serviceResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                // Authentication failed
                myAuthenticationService.InvalidateCredentials(aLinkedInContext.LoggedInUserId);
                authenticated = myAuthenticationService.Authenticate(aLinkedInContext, aNotificationToken, null);
                if (!authenticated)
                {
                    throw new AuthenticationException(Resources.LinkedIn_AuthenticationFailed_Message);
                }

                serviceResponse = myLinkedInServiceProxy.GetGroup(aLinkedInContext.GroupId, aLinkedInContext.OAuthCredentials);
            }

            // Stays null until a page with at least one discussion arrives; the checks after the
            // branches use this to tell an empty capture from a failed one.
            WebDataSet dataset = null;
            // Without group details nothing is captured and only the final status checks run.
            if (serviceResponse.GroupDetails != null)
            {
                var group = serviceResponse.GroupDetails;
                if (string.IsNullOrEmpty(aLinkedInContext.PostId))
                {
                    // Capture Group Posts
                    var startIndex = 0;
                    // Paging stops when NextStartIndex is negative, when cancellation is
                    // requested, or on a non-OK page with no discussions. Example: requests at
                    // start 0, then 10, then a response with NextStartIndex -1 end the loop after
                    // the third request.
                    while (startIndex >= 0 && !aNotificationToken.CancellationPending)
                    {
                        serviceResponse = myLinkedInServiceProxy.GetGroupDiscussions(aLinkedInContext, startIndex, aNotificationToken);

                        // A page that has discussions is processed whatever its status code; Any()
                        // here needs GroupDiscussions to be non-null.
                        if (serviceResponse.GroupDiscussions.Any())
                        {
                            // The header and the dataIdentifier metadata (the group name) are
                            // written once, on the first page that has discussions.
                            if (dataset == null)
                            {
                                dataset = CreateDataSet();
                                aPackage.Metadata["dataIdentifier"] = group.Name;
                                aPackage.SaveDatasetHeader(dataset.Columns);
                            }

                            // Got results... add to dataset
                            BuildDataSetRows(dataset, group, serviceResponse.GroupDiscussions);
                            // Rows are flushed for each page and then cleared, so the dataset
                            // holds one page of rows at a time while its columns stay for later
                            // pages.
                            aPackage.SaveDatasetRows(dataset);
                            dataset.Rows.Clear();

                            aNotificationToken.UpdateProgressMessage(string.Format(Resources.LinkedInCaptureProgress_CaptureGroupPosts, myPostsCount, myCommentsCount));
                        }
                        else if (serviceResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            // Authentication failed
                            myAuthenticationService.InvalidateCredentials(aLinkedInContext.LoggedInUserId);

                            if (startIndex >= 0)
                            {
                                // Because startIndex is not advanced, the continue below repeats
                                // the request for the same page after re-authentication.
                                authenticated = myAuthenticationService.Authenticate(aLinkedInContext, aNotificationToken, null);
                                if (!authenticated)
                                {
                                    throw new AuthenticationException(Resources.LinkedIn_AuthenticationFailed_Message);
                                }
                                continue;
                            }
                        }
                        else if (serviceResponse.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            // Any other non-OK page without discussions ends paging; if nothing
                            // was captured, its status is judged after the branches.
                            break;
                        }

                        // Get next page
                        startIndex = serviceResponse.NextStartIndex;
                    }

                    // A footer is written only when a header was, so a capture with no rows gets
                    // neither.
                    if (dataset != null)
                    {
                        aPackage.SaveDatasetFooter();
                    }
                }
                else
                {
                    // Capture single post
                    serviceResponse = myLinkedInServiceProxy.GetPostDiscussions(aLinkedInContext, aNotificationToken);
                    // For a single post the whole dataset is saved in one call, and dataIdentifier
                    // is the first discussion's title rather than the group name.
                    if (serviceResponse.GroupDiscussions.Any())
                    {
                        dataset = CreateDataSet();
                        BuildDataSetRows(dataset, group, serviceResponse.GroupDiscussions);
                        aPackage.Metadata["dataIdentifier"] = serviceResponse.GroupDiscussions.First().Title; 
                        aPackage.SaveDataset(dataset);
                    }
                }
            }

            // Reached with dataset null only when no rows were saved; serviceResponse holds the
            // last response received, so its status decides the outcome.
            if (dataset == null)
            {
                // An OK final response with no rows marks the package empty and returns without
                // error.
                if (serviceResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // we processed the pages of linked in messages.
                    // because we didn't receive any rows. the dataset will be null.
                    // this is not an error
                    aPackage.IsEmpty = true;
                    return;
                }

                // Statuses 500, 502 and 503 are reported as a server-error message.
                if (serviceResponse.StatusCode == System.Net.HttpStatusCode.InternalServerError ||
                    serviceResponse.StatusCode == System.Net.HttpStatusCode.BadGateway ||
                    serviceResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    throw new ApplicationException(Resources.ErrorDialog_LinkedInServerError);
                }

                // A 403 is reported as a rate-limit message.
                if (serviceResponse.StatusCode == System.Net.HttpStatusCode.Forbidden)
                {
                    throw new ApplicationException(Resources.ErrorDialog_LinkedInReachRateLimit);
                }

                // Other non-OK statuses throw only when the proxy recorded an exception; otherwise
                // the method returns without marking the package empty.
                if (serviceResponse.StatusCode != System.Net.HttpStatusCode.OK && serviceResponse.InnerException != null)
                {
                    throw new ApplicationException(serviceResponse.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Each post is followed directly by its comment rows, so comments always come after the
        /// post they belong to.
        /// </summary>
        private void BuildDataSetRows(WebDataSet aDataSet, Group aGroup, IEnumerable<Post> aPostList)
        {
            foreach (var post in aPostList)
            {
                // A duplicate is skipped together with its comments and is not counted.
                if (myCollectedPosts.Contains(post.Id))
                {
                    // skip duplicate posts which might be retrieved from multiple pages in some cases
                    continue;
                }

                myCollectedPosts.Add(post.Id);
                myPostsCount++;

                // Group columns are filled only on post rows, never on comment rows.
                var row = aDataSet.GetNewRow();
                row[Resources.LinkedIn_Column_GroupID] = aGroup.Id;
                row[Resources.LinkedIn_Column_GroupName] = aGroup.Name;
                row[Resources.LinkedIn_Column_GroupDescription] = aGroup.FullDescription;
                row[Resources.LinkedIn_Column_PostID] = post.Id;
                // When there is no creator, the username, profile and geo columns stay unset.
                if (post.Creator != null)
                {
                    row[Resources.LinkedIn_Column_PostedByUsername] = post.Creator.FormattedName;
                    PopulateCreator(row, post.Creator);

                    if (post.Creator.Coordinates != null)
                    {
                        row[Resources.LinkedIn_Column_GeoCode] = post.Creator.Coordinates.ToString();
                    }
                }

                row[Resources.LinkedIn_Column_Title] = post.Title;
                if (!string.IsNullOrEmpty(post.Summary))
                {
                    // Only <br/> markup is turned into line breaks; any other markup is kept as it
                    // is.
                    row[Resources.LinkedIn_Column_Post] = post.Summary.Replace("<br/>", Environment.NewLine);
                }

                if (post.Attachments != null)
                {
                    row[Resources.LinkedIn_Column_Attachment] = post.Attachments.ContentUrl;
                }

                // Likes is read without a null check, so every post needs a Likes object.
                row[Resources.LinkedIn_Column_Likes] = post.Likes.Total;

                if (!string.IsNullOrEmpty(post.CreationTimestamp))
                {
                    // The timestamp is converted with the ToDateTime extension and written in the
                    // universal sortable pattern yyyy-MM-dd HH:mm:ssZ.
                    row[Resources.LinkedIn_Column_CreatedTime] = post.CreationTimestamp.ToDateTime().ToString("u");
                }

                aDataSet.AddRow(row);
                AddRowsForComments(aDataSet, post);
            }
        }

        /// <summary>
        /// Comment rows carry the parent post ID so they can be linked back to it; aPost.Comments
        /// and its Values are used without null checks.
        /// </summary>
        private void AddRowsForComments(WebDataSet aDataSet, Post aPost)
        {
            foreach (var comment in aPost.Comments.Values)
            {
                myCommentsCount++;
                var row = aDataSet.GetNewRow();
                // Don't fill group details for comments
                row[Resources.LinkedIn_Column_PostID] = aPost.Id;
                row[Resources.LinkedIn_Column_CommentID] = comment.Id;
                if (comment.Creator != null)
                {
                    row[Resources.LinkedIn_Column_CommenterUsername] = comment.Creator.FormattedName;
                    PopulateCreator(row, comment.Creator);

                    if (comment.Creator.Coordinates != null)
                    {
                        row[Resources.LinkedIn_Column_GeoCode] = comment.Creator.Coordinates.ToString();
                    }
                }

                if (!string.IsNullOrEmpty(comment.Text))
                {
                    row[Resources.LinkedIn_Column_CommentText] = comment.Text.Replace("<br/>", Environment.NewLine);
                }

                if (!string.IsNullOrEmpty(comment.CreationTimestamp))
                {
                    row[Resources.LinkedIn_Column_CommentTime] = comment.CreationTimestamp.ToDateTime().ToString("u");
                }

                aDataSet.AddRow(row);
            }
        }

        /// <summary>
        /// Used for both post and comment rows, so both write the creator's headline, location
        /// name, industry and connection count into the same columns.
        /// </summary>
        private static void PopulateCreator(WebDataSetRow aRow, Profile aCreator)
        {
            aRow[Resources.LinkedIn_Column_Headline] = aCreator.Headline;
            if (aCreator.Location != null)
            {
                aRow[Resources.LinkedIn_Column_Location] = aCreator.Location.Name;
            }

            aRow[Resources.LinkedIn_Column_Industry] = aCreator.Industry;
            aRow[Resources.LinkedIn_Column_NumberOfConnections] = aCreator.NumberOfConnections;
        }

        /// <summary>
        /// The order of the columns added here defines the saved header; rows set their cells by
        /// the same resource column names.
        /// </summary>
        private static WebDataSet CreateDataSet()
        {
            var dataset = new WebDataSet();

            //column 0 - group id
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_GroupID, "GroupID",
                AnalysisType.Classifying, DataType.Text));

            //column 1 - group name
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_GroupName, "GroupName",
                AnalysisType.Classifying, DataType.Text));

            //column 2 - group desc
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_GroupDescription, "GroupDescription",
                AnalysisType.Classifying, DataType.Text));

            //column 3 - post id
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_PostID, "ID",
                AnalysisType.Classifying, DataType.Text));

            //column 4 - username
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_PostedByUsername, "Username",
                AnalysisType.Classifying, DataType.Text));

            //column 5 - title
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Title, "Title",
                AnalysisType.Codable, DataType.Text));

            //column 6 - post (could be news or status)
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Post, "Content",
                AnalysisType.Codable, DataType.Text));
            
            //column 7 - attachment
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Attachment, "Attachment",
                AnalysisType.Classifying, DataType.Text));

            //column 8 - likes count
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Likes, "Likes",
                AnalysisType.Classifying, DataType.Integer));

            //column 9 - created
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_CreatedTime, "CreatedTime",
                AnalysisType.Classifying, DataType.DateTime));

            //column 10 - comment id
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_CommentID, "CommentID",
                AnalysisType.Classifying, DataType.Text));

            //column 11 - commentor
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_CommenterUsername, "CommenterUsername",
                AnalysisType.Classifying, DataType.Text));

            //column 12 - comment content
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_CommentText, "CommentText",
                AnalysisType.Codable, DataType.Text));

            //column 13 - comment created
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_CommentTime, "CommentTime",
                AnalysisType.Classifying, DataType.DateTime));
            
            //column 14 - creator headline
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Headline, "Bio",
                AnalysisType.Classifying, DataType.Text));

            //column 15 - creator location
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Location, "Location",
                                                   AnalysisType.Classifying, DataType.Text));

            //column 16 - creator industry
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_Industry, "Industry",
                                                    AnalysisType.Classifying, DataType.Text));

            //column 17 - creator birth date. Note: this will often be empty
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_DateOfBirth, "DateOfBirth",
                                                   AnalysisType.Classifying, DataType.Text));

            //column 18 - creator connection number
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_NumberOfConnections,
                "NumberOfConnections", AnalysisType.Classifying, DataType.Integer));
            //column 19 - creator location geo coordinates
            dataset.AddColumn(new WebDataSetColumn(Resources.LinkedIn_Column_GeoCode,
                "Coordinates", AnalysisType.Classifying, DataType.Text));

            return dataset;
        }
    }
}
