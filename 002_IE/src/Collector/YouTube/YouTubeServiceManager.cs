/*
 * Fetches one YouTube video through a service proxy and writes it into a web data package, either
 * as a comment dataset or as the video itself. GetData drives the flow: it calls the proxy, turns
 * failed HTTP responses into ApplicationException messages, fills metadata through SetMetaData,
 * and saves only when both the "id" and "duration" keys were written. BuildDataSet turns the
 * comments into rows on the column layout from CreateDataSet, putting top-level comments and
 * replies into different columns. The only state is the proxy set in the constructor.
 */
using ZENMEREX.NCapture.IE.Extension.Collector.YouTube.DTO;
using ZENMEREX.NCapture.IE.Extension.Collector.YouTube.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZENMEREX.NCapture.IE.Extension.Collector.YouTube
{
    public class YouTubeServiceManager
    {
        /// <summary>
        /// Every request goes through this proxy, set once by one of the constructors.
        /// </summary>
        private readonly IYouTubeServiceProxy myYouTubeServiceProxy;

        /// <summary>
        /// Builds the default proxy from the resource provider; a null provider throws before any
        /// proxy is created.
        /// </summary>
        public YouTubeServiceManager(
            IResourceProvider aResourceProvider)
        {
            if (aResourceProvider == null)
            {
                throw new ArgumentNullException("aResourceProvider");
            }

            myYouTubeServiceProxy = new YouTubeServiceProxy(aResourceProvider);
        }

        /// <summary>
        /// Takes a ready proxy, so callers can supply their own implementation of
        /// IYouTubeServiceProxy.
        /// </summary>
        public YouTubeServiceManager(
            IYouTubeServiceProxy aYouTubeServiceProxy)
        {
            myYouTubeServiceProxy = aYouTubeServiceProxy;
        }

        /// <summary>
        /// Fetches the video for the context and token, then either saves one thing to the package,
        /// marks it empty, throws, or returns with nothing saved when the response is OK but
        /// carries no video.
        /// </summary>
        public void GetData(YouTubeContext aYouTubeContext, IWebDataPackage aPackage,
            INotificationToken aNotificationToken, string aToken)
        {
            var response = myYouTubeServiceProxy.GetVideo(aYouTubeContext, aNotificationToken, aToken);
            if (response.Video != null)
            {
                if (response.Video.Status.Embeddable)
                {
                    SetMetaData(aPackage, response.Video);

                    // SetMetaData writes "id" only for a non-empty Id and "duration" only when
                    // DurationInSeconds is above -1, so a video reported with duration -1 ends
                    // here with IsEmpty set and nothing saved.
                    if (aPackage.Metadata.ContainsKey("id") && aPackage.Metadata.ContainsKey("duration"))
                    {
                        // Exactly one save happens: the comment dataset when there are comments,
                        // otherwise the video.
                        if (response.Video.Comments.Any())
                        {
                            var dataset = BuildDataSet(response.Video.Comments);
                            aPackage.SaveDataset(dataset);
                        }
                        else
                        {
                            aPackage.SaveVideo();
                        }
                    }
                    else
                    {
                        aPackage.IsEmpty = true;
                    }
                }
                else
                {
                    throw new ApplicationException(Resources.ErrorDialog_YouTubeNotEmbeddableError);
                }
            }
            else
            {
                // 500, 502 and 503 map to the server error text, 403 and 404 to the
                // not-found-or-forbidden text, and any other non-OK code uses the inner
                // exception's message.
                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError ||
                    response.StatusCode == System.Net.HttpStatusCode.BadGateway ||
                    response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    throw new ApplicationException(Resources.ErrorDialog_YouTubeServerError);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Forbidden ||
                         response.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    throw new ApplicationException(Resources.ErrorDialog_YouTubeNotFoundOrForbiddenError);
                }
                else if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new ApplicationException(response.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Counts are formatted with the invariant culture so the digits do not depend on the
        /// user's locale; optional fields are written only when present, so a missing key means the
        /// data was absent.
        /// </summary>
        private static void SetMetaData(IWebDataPackage aPackage, Video aVideo)
        {
            // Written unconditionally, unlike the optional keys below.
            aPackage.Metadata["dataIdentifier"] = aVideo.Snippet.Title;

            if (!string.IsNullOrEmpty(aVideo.Id))
            {
                aPackage.Metadata["id"] = aVideo.Id;
            }

            aPackage.Metadata["numViews"] =
                aVideo.Statistics.ViewCount.ToString(CultureInfo.InvariantCulture);
            aPackage.Metadata["numComments"] =
                aVideo.Statistics.CommentCount.ToString(CultureInfo.InvariantCulture);
            aPackage.Metadata["numLikes"] =
                aVideo.Statistics.LikeCount.ToString(CultureInfo.InvariantCulture);
            aPackage.Metadata["numDislikes"] =
                aVideo.Statistics.DislikeCount.ToString(CultureInfo.InvariantCulture);

            if (!string.IsNullOrEmpty(aVideo.Snippet.CategoryTitle))
            {
                aPackage.Metadata["category"] = aVideo.Snippet.CategoryTitle;
            }

            if (!string.IsNullOrEmpty(aVideo.Snippet.Description))
            {
                aPackage.Metadata["content"] = aVideo.Snippet.Description;
            }

            // DateTime.MinValue counts as unset; other values are converted to UTC and written in
            // the sortable "u" pattern, yyyy-MM-dd HH:mm:ssZ.
            if (aVideo.Snippet.PublishedAt > DateTime.MinValue)
            {
                aPackage.Metadata["published"] =
                    aVideo.Snippet.PublishedAt.ToUniversalTime().ToString("u");
            }

            if (!string.IsNullOrEmpty(aVideo.AuthorId))
            {
                aPackage.Metadata["author"] = aVideo.AuthorId;
            }

            if (!string.IsNullOrEmpty(aVideo.Author))
            {
                aPackage.Metadata["authorName"] = aVideo.Author;
            }

            // -1 marks an unknown duration; a duration of zero is still written, which lets
            // GetData go on to save.
            if (aVideo.DurationInSeconds > -1)
            {
                aPackage.Metadata["duration"] =
                    aVideo.DurationInSeconds.ToString(CultureInfo.InvariantCulture);
            }

            // The thumbnail is read from a local file and stored as base64 text; any read or
            // conversion failure is swallowed and the key is left out instead of stopping the
            // capture.
            if (!string.IsNullOrEmpty(aVideo.ThumbnailLocalPath))
            {
                string base64;
                try
                {
                    var bytes = System.IO.File.ReadAllBytes(aVideo.ThumbnailLocalPath);
                    base64 = Convert.ToBase64String(bytes);
                }
                catch
                {
                    base64 = null;
                }

                if (base64 != null)
                {
                    aPackage.Metadata["thumbnail"] = base64;
                }
            }
        }

        /// <summary>
        /// Produces one row per comment in input order; each row is added to the set before its
        /// cells are filled. A comment counts as a reply when ReplyTo is non-null, and replies fill
        /// a separate group of columns, so cells belonging to the other kind stay unset in that
        /// row.
        /// </summary>
        private static WebDataSet BuildDataSet(IEnumerable<Comment> aCommentList)
        {
            var result = CreateDataSet();

            foreach (var comment in aCommentList)
            {
                var row = result.GetNewRow();
                result.AddRow(row);

                var isReply = comment.ReplyTo != null;
                if (isReply)
                {
                    // For a reply, the Id column holds the root comment's id so replies group with
                    // their thread, while the reply's own id goes to CommentId.
                    row[Resources.YouTubeDataset_Column_Id] = comment.RootId;
                    row[Resources.YouTubeDataset_Column_CommentId] = comment.Id;
                    row[Resources.YouTubeDataset_Column_ParentId] = comment.ReplyTo;
                    row[Resources.YouTubeDataset_Column_CommentText] = comment.Content;
                    // Comment times are formatted with "u" as they are, with no conversion to UTC
                    // before formatting.
                    row[Resources.YouTubeDataset_Column_CommentTime] = comment.Published.ToString("u");
                }
                else
                {
                    row[Resources.YouTubeDataset_Column_Id] = comment.Id;
                    row[Resources.YouTubeDataset_Column_Content] = comment.Content;
                    row[Resources.YouTubeDataset_Column_CreatedTime] = comment.Published.ToString("u");
                }

                // Written for both kinds of comment.
                row[Resources.YouTubeDataset_Column_UpdatedTime] = comment.Updated.ToString("u");

                // With no author, all author columns stay unset; otherwise the user id goes to
                // CommenterUsername for replies and Username for top-level comments, while Name
                // and Location are shared.
                if (comment.Author != null)
                {
                    if (isReply)
                    {
                        row[Resources.YouTubeDataset_Column_CommenterUsername] = comment.Author.UserId;
                    }
                    else
                    {
                        row[Resources.YouTubeDataset_Column_Username] = comment.Author.UserId;
                    }

                    row[Resources.YouTubeDataset_Column_Name] = comment.Author.Name;
                    row[Resources.YouTubeDataset_Column_Location] = comment.Author.Location;

                    if (comment.Author.Coordinates != null)
                    {
                        // Coordinates are stored as whatever text their ToString returns.
                        row[Resources.YouTubeDataSet_Column_GeoCode] = comment.Author.Coordinates.ToString();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Defines the fixed schema: keys come from resources and must match the keys BuildDataSet
        /// writes, labels are literal text, only Content and CommentText are Codable, and the three
        /// time columns use DataType.DateTime.
        /// </summary>
        private static WebDataSet CreateDataSet()
        {
            var result = new WebDataSet();

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_Id,
                "ID",
                AnalysisType.Classifying,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_Username,
                "Username",
                AnalysisType.Classifying,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_Content,
                "Content",
                AnalysisType.Codable,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_CommentId,
                "CommentID",
                AnalysisType.Classifying,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_CommenterUsername,
                "CommenterUsername",
                AnalysisType.Classifying,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_CommentText,
                "CommentText",
                AnalysisType.Codable,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_ParentId,
                "ParentID",
                AnalysisType.Classifying,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_CreatedTime,
                "CreatedTime",
                AnalysisType.Classifying,
                DataType.DateTime));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_CommentTime,
                "CommentTime",
                AnalysisType.Classifying,
                DataType.DateTime));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_UpdatedTime,
                "UpdatedTime",
                AnalysisType.Classifying,
                DataType.DateTime));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_Name,
                "Name",
                AnalysisType.Classifying,
                DataType.Text));

            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataset_Column_Location,
                "Location",
                AnalysisType.Classifying,
                DataType.Text));

            // The coordinates column is kept as text, not as a structured value.
            result.AddColumn(new WebDataSetColumn(
                Resources.YouTubeDataSet_Column_GeoCode,
                "Coordinates",
                AnalysisType.Classifying,
                DataType.Text));

            return result;
        }
    }
}
