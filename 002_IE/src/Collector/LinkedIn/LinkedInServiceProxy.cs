/*
 * Reads LinkedIn group details, a single post, or one page of a group's posts through the LinkedIn
 * REST API, and turns the JSON replies into DTOs. Each public method gets a RestClient from the
 * factory, sets the API version path and HMAC-SHA1 OAuth credentials sent in the Authorization
 * header, then calls Request<T>. Request<T> does not throw on HTTP or JSON-reader failure; it
 * records the failure on the shared LinkedInServiceResponse and returns null. Every fetched post
 * is then topped up with further comment pages, capped per post and de-duplicated by id. When
 * asked, the locations of post and comment creators are geocoded through the static geocoder
 * service and written back as coordinates. A cancelled notification token or a failed page makes
 * the helpers return null, which abandons the work collected so far.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Net;

    using Hammock;
    using Hammock.Authentication.OAuth;
    using Hammock.Retries;

    using Newtonsoft.Json;

    using ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn.DTO;
    using ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Properties;

    #endregion

    /// <summary>
    /// Implements IRestClientFactory itself, so the parameterless constructor can use its own
    /// CreateClient. The other constructor lets a caller substitute both the client factory and the
    /// geocoder.
    /// </summary>
    public class LinkedInServiceProxy : ILinkedInServiceProxy, IRestClientFactory
    {
        #region Fields

        /// <summary>
        ///     Default maximum retries allowed when communicating with LinkedIn API.
        /// </summary>
        public const int DEFAULT_RETRY_COUNT = 3;

        /// <summary>
        ///     The request query string key for the position of the first item to be returned.
        /// </summary>
        public const string START_QUERY_STRING_KEY = "start";

        /// <summary>
        ///     The request query string key for the number of items to be returned.
        /// </summary>
        public const string COUNT_QUERY_STRING_KEY = "count";

        /// <summary>
        /// Sent with the value "recency" when requesting group posts, so paging with start and
        /// count walks the posts in that order.
        /// </summary>
        public const string ORDER_QUERY_STRING_KEY = "order";

        public const string LINKEDIN_API_AUTHORITY = "https://api.linkedin.com/";

        /// <summary>
        ///     LinkedIn allows you to select the requested response format: JSON, XML (default) or JSONP.
        ///     The X-LI-Format header can be used to specify the response format.
        ///     The header refers to a value that can be JSON, XML or JSONP.
        ///     http://developer.linkedin.com/node/1030/
        /// </summary>
        public const string LINKEDIN_RESPONSE_FORMAT_HEADER = "x-li-format";

        /// <summary>
        /// Sent as the value of the format header on every client from CreateClient.
        /// Request&lt;T&gt; depends on the body being JSON, because it parses it with Json.NET.
        /// </summary>
        public const string RESPONSE_FORMAT = "json";

        private const string LINKEDIN_API_VERSION_PATH = "v1";

        /// <summary>
        /// Passed as the count query value for each comment page request.
        /// </summary>
        private const int COMMENT_PAGE_SIZE = 100;

        /// <summary>
        /// Passed as the count query value for each group-posts request.
        /// </summary>
        private const int POST_PAGE_SIZE = 100;
        
        /// <summary>
        /// Caps the comments gathered per post. It also replaces a Total of -1 in
        /// UpdatePostWithComments.
        /// </summary>
        private const int MAX_COMMENTS_PER_POST = 1000;

        /// <summary>
        /// Caps the posts counted as available in a group. It also replaces a Total of -1 in
        /// RetrieveGroupPostsPage.
        /// </summary>
        private const int MAX_POSTS_PER_GROUP = 1000;

        /// <summary>
        /// Used by every public method to get a fresh client per call. By default this is the
        /// instance itself.
        /// </summary>
        private readonly IRestClientFactory myRestClientFactory;

        /// <summary>
        /// Static because the static helper SetCoordinates reads it. Each constructor overwrites
        /// it, so the most recently constructed proxy decides the geocoder used by all instances.
        /// </summary>
        private static IGeoCoderService myGeoCoderService;
        #endregion

        #region Constructors and Destructors

        public LinkedInServiceProxy()
        {
            this.myRestClientFactory = this;
            // Replaces the static geocoder shared by every instance, not just this one.
            myGeoCoderService = new GeoCoderService();
        }

        public LinkedInServiceProxy(IRestClientFactory aClientFactory, IGeoCoderService aGeoCoderService)
        {
            this.myRestClientFactory = aClientFactory;
            // As in the parameterless constructor, this assignment changes the geocoder for all
            // instances.
            myGeoCoderService = aGeoCoderService;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Null credentials throw. An empty or null group id returns a default response: status OK,
        /// no GroupDetails, NextStartIndex -1. If the request fails, GroupDetails stays null and
        /// the failure is recorded on the response.
        /// </summary>
        public LinkedInServiceResponse GetGroup(string aGroupId, LinkedInOAuthCredentials aOAuthCredentials)
        {
            if (aOAuthCredentials == null)
            {
                throw new ArgumentNullException("aOAuthCredentials");
            }

            var response = new LinkedInServiceResponse();
            if (String.IsNullOrEmpty(aGroupId))
            {
                return response;
            }

            RestClient client = this.myRestClientFactory.CreateClient();
            client.VersionPath = LINKEDIN_API_VERSION_PATH;
            // ProtectedResource with the access token and secret means each request is signed as
            // an already-authorised user, and the signature goes in the Authorization header
            // rather than the query string.
            client.Credentials = new OAuthCredentials
                                     {
                                         Type = OAuthType.ProtectedResource,
                                         SignatureMethod =
                                             OAuthSignatureMethod.HmacSha1,
                                         ParameterHandling =
                                             OAuthParameterHandling.HttpAuthorizationHeader,
                                         ConsumerKey = aOAuthCredentials.ConsumerKey,
                                         ConsumerSecret = aOAuthCredentials.ConsumerKeySecret,
                                         Token = aOAuthCredentials.AccessToken,
                                         TokenSecret = aOAuthCredentials.AccessTokenSecret,
                                     };

            // The field selector after the colon limits the reply to the id, name and description.
            string path = String.Format(@"/groups/{0}:(id,name,description)", aGroupId);
            response.GroupDetails = Request<Group>(path, client, response);
            return response;
        }

        //the response is intended to contain only one post discussion.
        public LinkedInServiceResponse GetPostDiscussions(
            LinkedInContext aLinkedInContext,
            INotificationToken aNotificationToken)
        {
            // Fetches one post by PostId into GroupDiscussions, with all of its comments. Both
            // arguments must be non-null. A context with an empty PostId gives a default response
            // without any request being made.
            if (aLinkedInContext == null)
            {
                throw new ArgumentNullException("aLinkedInContext");
            }

            if (aNotificationToken == null)
            {
                throw new ArgumentNullException("aNotificationToken");
            }

            var response = new LinkedInServiceResponse();
            if (String.IsNullOrEmpty(aLinkedInContext.PostId))
            {
                return response;
            }

            RestClient client = this.myRestClientFactory.CreateClient();
            client.VersionPath = LINKEDIN_API_VERSION_PATH;
            client.Credentials = new OAuthCredentials
                                     {
                                         Type = OAuthType.ProtectedResource,
                                         SignatureMethod =
                                             OAuthSignatureMethod.HmacSha1,
                                         ParameterHandling =
                                             OAuthParameterHandling.HttpAuthorizationHeader,
                                         ConsumerKey =
                                             aLinkedInContext
                                             .OAuthCredentials.
                                             ConsumerKey,
                                         ConsumerSecret =
                                             aLinkedInContext.
                                             OAuthCredentials.
                                             ConsumerKeySecret,
                                         Token =
                                             aLinkedInContext.
                                             OAuthCredentials.
                                             AccessToken,
                                         TokenSecret =
                                             aLinkedInContext.
                                             OAuthCredentials.
                                             AccessTokenSecret,
                                     };

            // Reports progress before the first network call, so the user sees activity while the
            // post and its comment pages load.
            aNotificationToken.UpdateProgressMessage(Resources.LinkedInCaptureProgress_CapturePost);

            // Asks for the post together with its first inline batch of comments.
            // UpdatePostWithComments later fetches the rest, starting after that batch.
            string path =
                string.Format(
                              @"/posts/{0}:(id,title,summary,attachment:(content-url),likes,creation-timestamp,creator:(id,formatted-name,headline,location:(name),industry,num-connections),comments:(id,text,creator:(id,formatted-name,headline,location:(name),industry,num-connections),creation-timestamp))",
                              aLinkedInContext.PostId);
            Post post = Request<Post>(
                                      path,
                                      client,
                                      response);

            // The post is added only if it arrived, all of its comment pages loaded, and no
            // cancellation was requested. Otherwise the response has no discussions, and its
            // status may carry the failure recorded by Request<T>.
            if (post != null && UpdatePostWithComments(post, client, response, aNotificationToken)
                && !aNotificationToken.CancellationPending)
            {
                response.GroupDiscussions.Add(post);

                if (aLinkedInContext.IncludeCoordinates)
                {
                    // Geocodes the creators of this single post and of its comments. Coordinates
                    // are set in place on the objects already in GroupDiscussions.
                    IEnumerable<string> locations = GetLocations(response.GroupDiscussions);

                    SetCoordinates(locations, response.GroupDiscussions, aNotificationToken);
                }
                // Guards against a post whose Comments or Comments.Values is null. The progress
                // message then reports one post with that number of comments.
                int commentCount = post.Comments != null && post.Comments.Values != null ? post.Comments.Values.Count : 0;
                aNotificationToken.UpdateProgressMessage(
                                                         String.Format(
                                                                       Resources
                                                                           .LinkedInCaptureProgress_CaptureGroupPosts,
                                                                       1,
                                                                       commentCount));
            }
            return response;
        }

        /// <summary>
        /// Returns one page of a group's posts, each with its comments. A caller pages by passing
        /// the returned NextStartIndex back in until it comes back as -1.
        /// </summary>
        public LinkedInServiceResponse GetGroupDiscussions(
            LinkedInContext aLinkedInContext,
            int aNextStartIndex,
            INotificationToken aNotificationToken)
        {
            if (aLinkedInContext == null)
            {
                throw new ArgumentNullException("aLinkedInContext");
            }

            if (aNotificationToken == null)
            {
                throw new ArgumentNullException("aNotificationToken");
            }

            var response = new LinkedInServiceResponse();
            if (String.IsNullOrEmpty(aLinkedInContext.GroupId))
            {
                return response;
            }

            // A negative start, such as the -1 end marker, is treated as 0, so the fetch restarts
            // from the most recent post.
            if (aNextStartIndex < 0)
            {
                aNextStartIndex = 0;
            }

            RestClient client = this.myRestClientFactory.CreateClient();
            client.VersionPath = LINKEDIN_API_VERSION_PATH;
            client.Credentials = new OAuthCredentials
                                     {
                                         Type = OAuthType.ProtectedResource,
                                         SignatureMethod =
                                             OAuthSignatureMethod.HmacSha1,
                                         ParameterHandling =
                                             OAuthParameterHandling.HttpAuthorizationHeader,
                                         ConsumerKey =
                                             aLinkedInContext
                                             .OAuthCredentials.
                                             ConsumerKey,
                                         ConsumerSecret =
                                             aLinkedInContext.
                                             OAuthCredentials.
                                             ConsumerKeySecret,
                                         Token =
                                             aLinkedInContext.
                                             OAuthCredentials.
                                             AccessToken,
                                         TokenSecret =
                                             aLinkedInContext.
                                             OAuthCredentials.
                                             AccessTokenSecret,
                                     };

            // This single call also makes the comment requests for every post on the page, so its
            // cost grows with the comment counts.
            LinkedInPage<Post> page = RetrieveGroupPostsPage(
                                                             aLinkedInContext.GroupId,
                                                             aNextStartIndex,
                                                             client,
                                                             response,
                                                             aNotificationToken);

            // A null page means the post request failed, or a comment fetch failed or was
            // cancelled. The response then holds no discussions for this page.
            if (page == null || aNotificationToken.CancellationPending)
            {
                return response;
            }

            // Geocoding runs before the posts are added. The same Post objects are updated in
            // place, so order does not change the outcome.
            if (aLinkedInContext.IncludeCoordinates)
            {
                IEnumerable<string> locations = GetLocations(page.Values);

                SetCoordinates(locations, page.Values, aNotificationToken);
            }

            response.GroupDiscussions.AddRange(page.Values);

            // Example: 250 posts in total with 100 per page. Start 0 gives remaining 150 and next
            // start 100. Start 100 gives remaining 50 and next start 200. Start 200 returns 50
            // posts, remaining becomes 200 - 200 = 0, so NextStartIndex is -1. An empty page also
            // ends paging.
            if (page.RemainingNumberOfItems <= 0 || !page.Values.Any())
            {
                response.NextStartIndex = -1;
            }
            else
            {
                response.NextStartIndex = page.NextPageStartIndex;
            }
            return response;
        }

        #endregion

        /// <summary>
        /// Builds a client that retries up to DEFAULT_RETRY_COUNT times on closed connections,
        /// network errors, timeouts, or the 5xx statuses accepted by LinkedInRetryResultCondition.
        /// It also adds the JSON format header to every request it sends.
        /// </summary>
        public RestClient CreateClient()
        {
            var retryPolicy = new RetryPolicy { RetryCount = DEFAULT_RETRY_COUNT };
            retryPolicy.RetryOn(new ConnectionClosed(), new NetworkError(), new Timeout(), new LinkedInRetryResultCondition());

            var client = new RestClient { RetryPolicy = retryPolicy, Authority = LINKEDIN_API_AUTHORITY };

            client.AddHeader(LINKEDIN_RESPONSE_FORMAT_HEADER, RESPONSE_FORMAT);
            return client;
        }

        #region Methods

        /// <summary>
        /// Tops up a post's comments beyond the batch that came with it. It returns false only when
        /// fetching stops because of cancellation or a failed page, and true otherwise, including
        /// when nothing needs fetching. aPartialPost.Comments must be non-null.
        /// </summary>
        private static bool UpdatePostWithComments(
            Post aPartialPost,
            IRestClient aRestClient,
            LinkedInServiceResponse aServiceResponse,
            INotificationToken aNotificationToken)
        {
            int numberOfItemsToCapture = aPartialPost.Comments.Total;
            if (numberOfItemsToCapture == -1)
            {
                // LinkedIn discards some information for viral posts, so try to retrieve the maximum allowed.
                numberOfItemsToCapture = MAX_COMMENTS_PER_POST;
            }

            // A Count of -1 falls back to the number of comments actually present, so Values must
            // be non-null in that case.
            int countCaptured = aPartialPost.Comments.Count;
            if (countCaptured == -1)
            {
                countCaptured = aPartialPost.Comments.Values.Count;
            }
            // Example: Total 250 and Count 10 give 240 remaining, fetched from start index 10. If
            // Total is -1, it becomes 1000, giving 990. If Count exceeds Total, the result is
            // negative and no request is made.
            int numberOfItemsRemaining = Math.Min(
                                                  MAX_COMMENTS_PER_POST,
                                                  numberOfItemsToCapture
                                                  - countCaptured);
            // When the remaining count is exactly 0, RetrieveGroupPostComments makes no request
            // and returns an empty list, so Count is simply recomputed.
            if (numberOfItemsRemaining >= 0)
            {
                // A zero or negative count starts the comment paging at index 0.
                int startIndex = countCaptured <= 0 ? 0 : countCaptured;
                IEnumerable<Comment> comments = RetrieveGroupPostComments(
                                                                          aPartialPost.Id,
                                                                          startIndex,
                                                                          COMMENT_PAGE_SIZE,
                                                                          numberOfItemsRemaining,
                                                                          aRestClient,
                                                                          aServiceResponse,
                                                                          aNotificationToken);

                if (comments != null)
                {
                    aPartialPost.Comments.Values.AddRange(comments);
                    // Count is reset to the merged list size, so later readers see the number of
                    // comments actually held.
                    aPartialPost.Comments.Count = aPartialPost.Comments.Values.Count;
                }
                else
                {
                    // Tells the caller to give up. RetrieveGroupPostsPage then drops its whole
                    // page, and GetPostDiscussions skips the post.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Retrieves the group post comments.
        /// </summary>
        private static IEnumerable<Comment> RetrieveGroupPostComments(
            string aPostId,
            int aStartIndex,
            int aPageSize,
            int aLimit,
            IRestClient aRestClient,
            LinkedInServiceResponse aServiceResponse,
            INotificationToken aNotificationToken)
        {
            // Requests pages until the attempted item count reaches aLimit or an empty page comes
            // back. Example: a limit of 240 with page size 100 makes requests at starts 10, 110
            // and 210, stopping after 300 are attempted.
            int totalItemsRetrieved = 0;
            int startIndex = aStartIndex;
            bool hasMoreItemsToRetrieve = true;

            // Only spans the pages fetched in this call. A comment returned twice across pages is
            // kept once, in first-seen order.
            var knownIds = new HashSet<string>();

            var comments = new List<Comment>();

            while (totalItemsRetrieved < aLimit && hasMoreItemsToRetrieve)
            {
                if (aNotificationToken.CancellationPending)
                {
                    // Returning null rather than the partial list signals the caller to abandon
                    // the post. The comments gathered so far are discarded.
                    return null;
                }

                LinkedInPage<Comment> page = RetrieveGroupPostCommentsPage(
                                                                 aPostId,
                                                                 startIndex,
                                                                 aPageSize,
                                                                 aRestClient,
                                                                 aServiceResponse);

                if (page == null)
                {
                    // A failed request also yields null, so one bad page loses every comment
                    // fetched earlier in the loop.
                    return null;
                }

                if (page.Values.Any())
                {
                    foreach (Comment comment in page.Values)
                    {
                        if (!knownIds.Contains(comment.Id))
                        {
                            knownIds.Add(comment.Id);
                            comments.Add(comment);
                        }
                    }

                    // Advances by the count the page reported as attempted, not by the number of
                    // new unique comments. Duplicates still use up the limit.
                    totalItemsRetrieved += page.NumberOfItemsAttemptedForRetrieval;

                    startIndex = page.NextPageStartIndex;
                }
                else
                {
                    // An empty page ends the loop even when the limit has not been reached.
                    hasMoreItemsToRetrieve = false;
                }
            }

            return comments;
        }

        /// <summary>
        /// Retrieves a page of group post comments.
        /// </summary>
        private static LinkedInPage<Comment> RetrieveGroupPostCommentsPage(
            string aPostId,
            int aStartIndex,
            int aPageSize,
            IRestClient aRestClient,
            LinkedInServiceResponse aServiceResponse)
        {
            LinkedInPage<Comment> page = null;
            // Uses the same comment field selector as the inline comments in the post requests, so
            // both sources deserialize into the same Comment shape.
            string path =
                string.Format(
                              @"/posts/{0}/comments:(id,text,creator:(id,formatted-name,headline,location:(name),industry,num-connections),creation-timestamp)",
                              aPostId);
            var query = new NameValueCollection
                            {
                                {
                                    START_QUERY_STRING_KEY,
                                    aStartIndex.ToString(
                                                         CultureInfo
                                                             .InvariantCulture)
                                    },
                                {
                                    COUNT_QUERY_STRING_KEY,
                                    aPageSize.ToString(
                                                       CultureInfo.
                                                           InvariantCulture)
                                }
                            };
            // Appends the start and count values through the ToQueryString extension, using
            // invariant-culture numbers.
            path = path + query.ToQueryString();

            Collection<Comment> collection = Request<Collection<Comment>>(
                                                                          path,
                                                                          aRestClient,
                                                                          aServiceResponse);
            if (collection != null)
            {
                // A reply without values becomes an empty list, so the caller's Any() check sees
                // an empty page instead of a null.
                List<Comment> values = collection.Values ?? new List<Comment>();
                // Uses the reported Count when it is positive, otherwise the number of values.
                // Example: start 10, Count 100, Total 250 gives next start 110 and remaining 250 -
                // 110 = 140.
                int itemsPerPage = collection.Count <= 0
                                       ? values.Count
                                       : collection.Count;

                page = new LinkedInPage<Comment>
                           {
                               NextPageStartIndex =
                                   aStartIndex + itemsPerPage,
                               NumberOfItemsAttemptedForRetrieval =
                                   itemsPerPage,
                               Values = values,
                               RemainingNumberOfItems = collection.Total - (aStartIndex + itemsPerPage)
                           };
            }

            // Null only when Request<T> returned nothing, which is either a recorded failure or an
            // empty or "null" body.
            return page;
        }


        /// <summary>
        /// Collects the distinct location names of post creators and comment creators, skipping
        /// entries without a creator or location. Each post's Comments.Values must be non-null.
        /// </summary>
        private static IEnumerable<string> GetLocations(IEnumerable<Post> aPostList)
        {
            var locations = new HashSet<string>();

            foreach (Post post in aPostList)
            {
                if (post.Creator != null && post.Creator.Location != null
                    && !locations.Contains(post.Creator.Location.Name))
                {
                    locations.Add(post.Creator.Location.Name);
                }

                foreach (Comment comment in post.Comments.Values)
                {
                    if (comment.Creator != null && comment.Creator.Location != null
                        && !locations.Contains(
                                               comment.Creator.Location.
                                                   Name))
                    {
                        locations.Add(comment.Creator.Location.Name);
                    }
                }
            }

            return locations;
        }

        /// <summary>
        /// Geocodes all names in one call to the static geocoder, then writes each match onto the
        /// matching creator. Creators whose location name is missing from the result keep their
        /// existing Coordinates.
        /// </summary>
        private static void SetCoordinates(
            IEnumerable<string> aLocations,
            IEnumerable<Post> aPosts,
            INotificationToken aNotificationToken)
        {
            // Passes the token through, so the geocoder can report progress and see cancellation.
            // Whatever dictionary it returns is applied as is.
            Dictionary<string, GeoName> locationDetails =
                myGeoCoderService.GeoCodeLocations(aLocations, aNotificationToken);

            foreach (Post post in aPosts)
            {
                if (post.Creator != null && post.Creator.Location != null
                    && locationDetails.ContainsKey(post.Creator.Location.Name))
                {
                    post.Creator.Coordinates =
                                                   locationDetails[
                                                                   post.Creator.
                                                                       Location.
                                                                       Name];
                }

                foreach (Comment comment in post.Comments.Values)
                {
                    if (comment.Creator != null
                        && comment.Creator.Location != null
                        && locationDetails.ContainsKey(
                                                       comment.Creator.
                                                           Location.Name))
                    {
                        comment.Creator.Coordinates =
                                                       locationDetails[
                                                                       comment
                                                                           .
                                                                           Creator
                                                                           .
                                                                           Location
                                                                           .
                                                                           Name];
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves a page of group posts.
        /// </summary>
        private static LinkedInPage<Post> RetrieveGroupPostsPage(
            string aGroupId,
            int aStartIndex,
            IRestClient aRestClient,
            LinkedInServiceResponse aServiceResponse,
            INotificationToken aNotificationToken)
        {
            // Fetches one page of up to POST_PAGE_SIZE recent posts with inline comments, then
            // completes each post's comments. It returns null if the request fails or any post's
            // comment fetch stops.
            LinkedInPage<Post> page = null;
            string path =
                string.Format(
                              @"/groups/{0}/posts:(id,title,summary,attachment:(content-url),likes,creation-timestamp,creator:(id,formatted-name,headline,location:(name),industry,num-connections),comments:(id,text,creator:(id,formatted-name,headline,location:(name),industry,num-connections),creation-timestamp))",
                              aGroupId);
            var query = new NameValueCollection
                            {
                                {
                                    ORDER_QUERY_STRING_KEY, "recency"
                                    },
                                {
                                    START_QUERY_STRING_KEY,
                                    aStartIndex.ToString(
                                                         CultureInfo
                                                             .InvariantCulture)
                                    },
                                {
                                    COUNT_QUERY_STRING_KEY,
                                    POST_PAGE_SIZE.ToString(
                                                            CultureInfo.
                                                                InvariantCulture)
                                }
                            };

            path += query.ToQueryString();
            var collection = Request<Collection<Post>>(
                                                       path,
                                                       aRestClient,
                                                       aServiceResponse);
            if (collection != null)
            {
                // Total is read before the posts are processed because RemainingNumberOfItems
                // below is derived from it.
                int total = collection.Total;
                if (total == -1)
                {
                    // Reset to capture all the posts available.
                    total = MAX_POSTS_PER_GROUP;
                }
                int count = collection.Count;
                // A Count of -1 falls back to the number of posts returned on this page.
                if (count == -1)
                {
                    count = collection.Values.Count;
                }
                var posts = new List<Post>();

                // Posts are completed one at a time and in order. The first failure or
                // cancellation returns null and discards the posts already completed on this page.
                foreach (Post post in collection.Values)
                {
                    if (UpdatePostWithComments(
                                               post,
                                               aRestClient,
                                               aServiceResponse,
                                               aNotificationToken))
                    {
                        posts.Add(post);
                    }
                    else
                    {
                        return page;
                    }
                }

                // Remaining = Min(1000, total - count) - start. Example: total 250, count 100,
                // start 0 gives 150 and next start 100. A total of -1 becomes 1000, so with 100
                // per page paging stops near the 1000 cap.
                page = new LinkedInPage<Post>
                           {
                               RemainingNumberOfItems =
                                   Math.Min(
                                            MAX_POSTS_PER_GROUP,
                                            total - count) - aStartIndex,
                               NextPageStartIndex = aStartIndex + count,
                               NumberOfItemsAttemptedForRetrieval = count,
                               Values = posts
                           };
            }

            return page;
        }

        /// <summary>
        ///     Communicates with the LinkedIn REST API to retrieve and populate the data model.
        /// </summary>
        /// <typeparam name="T">The type of data model to be retrieved.</typeparam>
        /// <param name="aPath">The LinkedIn request path.</param>
        /// <param name="aRestClient">The REST client to communicate with.</param>
        /// <param name="aServiceResponse">
        ///     The response to alert communication issues with
        ///     service.
        /// </param>
        /// <returns>The response object if the request was successful, otherwise default(T).</returns>
        private static T Request<T>(string aPath, IRestClient aRestClient, LinkedInServiceResponse aServiceResponse)
            where T : class
        {
            // The path already holds the field selector and any query string. The client supplies
            // the authority, version path, credentials and headers.
            var request = new RestRequest { Path = aPath };
            T responseData = null;

            // The using block disposes the Hammock response once its content has been read.
            using (RestResponse response = aRestClient.Request(request))
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A 200 reply with an empty body, or with the literal body null in any case,
                    // leaves the result null without changing the status, so callers see OK with
                    // no data.
                    if (!String.IsNullOrEmpty(response.Content) &&
                        !response.Content.Equals(@"null", StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            responseData = JsonConvert.DeserializeObject<T>(response.Content);
                        }
                        catch (JsonReaderException ex)
                        {
                            // PartialContent marks a body that arrived but could not be read as
                            // JSON. Other Json.NET exceptions are not caught here and reach the
                            // caller.
                            aServiceResponse.StatusCode = HttpStatusCode.PartialContent;
                            aServiceResponse.InnerException = ex;
                        }
                    }
                }
                else
                {
                    // Copies the HTTP status and inner exception onto the shared response. Later
                    // calls on the same response overwrite them, so only the most recent failure
                    // is kept.
                    aServiceResponse.StatusCode = response.StatusCode;
                    aServiceResponse.InnerException = response.InnerException;
                }
            }

            return responseData;
        }

        #endregion
    }
}
