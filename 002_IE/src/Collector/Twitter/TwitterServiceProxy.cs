/*
 * Calls the Twitter REST API version 1.1 through Hammock to page back through user timelines, list
 * timelines, favourites and search results, gathering unique statuses into a
 * TwitterServiceResponse. The timeline, list and favourites calls build a TwitterServiceRequest
 * for SendRequest; Search runs its own loop. Both loops page with max_id until a page is empty,
 * the page cap is reached or the notification token reports cancellation. Request performs one
 * call, resending only when a body cannot be read, and records HTTP failures on the shared
 * response. When coordinates are wanted, SetCoordinates geocodes the locations on new statuses
 * before those statuses are added.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net;
    using Hammock;
    using Hammock.Authentication;
    using Hammock.Authentication.OAuth;
    using Hammock.Retries;
    using Interfaces;
    using Newtonsoft.Json;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Properties;

    public class TwitterServiceProxy : ITwitterServiceProxy, IRestClientFactory
    {
        /// <summary>
        /// Used by the client's retry policy and also by Request's own loop over unreadable
        /// response bodies.
        /// </summary>
        public const int DEFAULT_RETRY_COUNT = 4;
        /// <summary>
        /// Page caps per endpoint. At 200 statuses per page, a user timeline stops after at most
        /// 36,000 statuses; a search stops after 180 pages of up to 100.
        /// </summary>
        public const int MAX_PAGES_FOR_USER_TIMELINE = 180;
        public const int MAX_PAGES_FOR_LIST_TIMELINE = 15;
        public const int MAX_PAGES_FOR_USER_FAVORITES = 15;
        public const int MAX_PAGES_FOR_SEARCH = 180;
        public const string TWITTER_SECURE_REST_API_BASE = "https://api.twitter.com";
        private const string VERSION_PATH = "1.1";
        private const string SCREEN_NAME = "screen_name";
        private const string OWNER_SCREEN_NAME = "owner_screen_name";
        private const string SLUG = "slug";
        private const string COUNT = "count";
        private const string INCLUDE_RTS = "include_rts";
        private const string EXCLUDE_REPLIES = "exclude_replies";
        private const string TWEET_MODE = "tweet_mode";
        private const string QUERY = "q";
        private const string MAX_ID = "max_id";
        /// <summary>
        /// Boolean query flags are sent as "1" and "0".
        /// </summary>
        private const string TRUE_VALUE = "1";
        private const string FALSE_VALUE = "0";
        /// <summary>
        /// Defaults to this instance; the second constructor lets a different factory and geocoder
        /// be supplied.
        /// </summary>
        private readonly IRestClientFactory myClientFactory;
        private readonly IGeoCoderService myGeoCoderService;

        public TwitterServiceProxy()
        {
            myClientFactory = this;
            myGeoCoderService = new GeoCoderService();
        }

        public TwitterServiceProxy(IRestClientFactory aClientFactory, IGeoCoderService aGeoCoderService)
        {
            myClientFactory = aClientFactory;
            myGeoCoderService = aGeoCoderService;
        }

        public TwitterServiceResponse GetUserTimeline(string aScreenName, bool anIncludeRetweets, bool aWithReplies, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials)
        {
            if (aNotificationToken == null)
            {
                throw new ArgumentNullException("aNotificationToken");
            }

            TwitterServiceResponse serviceResponse = new TwitterServiceResponse();
            DTO.User user = GetUser(aScreenName, serviceResponse, anAuthenticationCredentials);
            TwitterServiceRequest request = new TwitterServiceRequest { Path = "statuses/user_timeline.json", StatusesPerPage = 200, TotalPages = MAX_PAGES_FOR_USER_TIMELINE, OAuthCredentials = anAuthenticationCredentials };
            request.Parameters.Add(SCREEN_NAME, aScreenName);
            // exclude_replies is "0" when replies are requested or when the looked-up user is not
            // verified. For example, aWithReplies false with an unverified user still sends "0".
            // The value is "1" only for a verified user, or when the lookup returned no user.
            request.Parameters.Add(EXCLUDE_REPLIES, aWithReplies || (user != null && !user.Verified) ? FALSE_VALUE : TRUE_VALUE);
            request.Parameters.Add(INCLUDE_RTS, anIncludeRetweets ? TRUE_VALUE : FALSE_VALUE);
            // Extended mode makes the API send full_text, which is the field Status.Text binds to.
            request.Parameters.Add(TWEET_MODE, "extended");
            return SendRequest(request, anIncludeCoordinates, aNotificationToken);
        }

        public TwitterServiceResponse GetListTimeline(string aScreenName, string aListName, bool anIncludeRetweets, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials)
        {
            if (aNotificationToken == null)
            {
                throw new ArgumentNullException("aNotificationToken");
            }

            // The list is identified by its owner's screen name plus its slug.
            TwitterServiceRequest request = new TwitterServiceRequest { Path = "lists/statuses.json", StatusesPerPage = 200, TotalPages = MAX_PAGES_FOR_LIST_TIMELINE, OAuthCredentials = anAuthenticationCredentials };
            request.Parameters.Add(OWNER_SCREEN_NAME, aScreenName);
            request.Parameters.Add(SLUG, aListName);
            request.Parameters.Add(INCLUDE_RTS, anIncludeRetweets ? TRUE_VALUE : FALSE_VALUE);
            request.Parameters.Add(TWEET_MODE, "extended");
            return SendRequest(request, anIncludeCoordinates, aNotificationToken);
        }

        public TwitterServiceResponse GetUserFavorites(string aScreenName, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials)
        {
            if (aNotificationToken == null)
            {
                throw new ArgumentNullException("aNotificationToken");
            }

            TwitterServiceRequest request = new TwitterServiceRequest { Path = "favorites/list.json", StatusesPerPage = 200, TotalPages = MAX_PAGES_FOR_USER_FAVORITES, OAuthCredentials = anAuthenticationCredentials };
            request.Parameters.Add(SCREEN_NAME, aScreenName);
            request.Parameters.Add(TWEET_MODE, "extended");
            return SendRequest(request, anIncludeCoordinates, aNotificationToken);
        }

        /// <summary>
        /// Follows the same paging as SendRequest but against search/tweets.json. Statuses arrive
        /// wrapped in a SearchResult, and the next max_id is read from the search metadata instead
        /// of being derived from the last id.
        /// </summary>
        public TwitterServiceResponse Search(string aQuery, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials)
        {
            if (aNotificationToken == null)
            {
                throw new ArgumentNullException("aNotificationToken");
            }

            aNotificationToken.UpdateProgressMessage(Resources.TwitterCaptureProgress_CaptureTweet);
            TwitterServiceResponse serviceResponse = new TwitterServiceResponse();
            HashSet<long> uniqueIds = new HashSet<long>();
            RestClient client = myClientFactory.CreateClient();
            client.VersionPath = VERSION_PATH;
            client.Path = "search/tweets.json";
            client.Credentials = GenerateCredentialsForSigning(anAuthenticationCredentials);

            string maxId = string.Empty;
            for (int currentPage = 0; currentPage < MAX_PAGES_FOR_SEARCH; currentPage++)
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add(QUERY, aQuery);
                parameters.Add(COUNT, "100");
                parameters.Add(TWEET_MODE, "extended");
                if (!string.IsNullOrEmpty(maxId))
                {
                    parameters.Add(MAX_ID, maxId);
                }

                DTO.SearchResult searchResult = Request<DTO.SearchResult>(parameters, client, serviceResponse);
                // An empty, unreadable or failed page ends the loop. For a failed page, Request
                // has already copied its status code onto serviceResponse.
                if (aNotificationToken.CancellationPending || searchResult == null || searchResult.Statuses == null || searchResult.Statuses.Count == 0)
                {
                    break;
                }

                // Geocoding runs before the dedupe loop, so uniqueIds does not yet contain this
                // page's new ids and their users still receive coordinates.
                if (anIncludeCoordinates)
                {
                    SetCoordinates(searchResult.Statuses, uniqueIds, aNotificationToken);
                }

                foreach (DTO.Status status in searchResult.Statuses)
                {
                    if (!uniqueIds.Contains(status.Id))
                    {
                        uniqueIds.Add(status.Id);
                        serviceResponse.Statuses.Add(status);
                    }
                }

                aNotificationToken.UpdateProgressMessage(string.Format(Resources.TwitterCaptureProgress_ProgressUpdate, serviceResponse.Statuses.Count));
                // A missing next_results marks the last page. Otherwise its query string is parsed
                // for max_id; for example, a value carrying max_id=123 yields "123" for the next
                // request.
                if (aNotificationToken.CancellationPending || string.IsNullOrEmpty(searchResult.SearchMetadata.NextResults))
                {
                    break;
                }

                System.Collections.Specialized.NameValueCollection queryParams = System.Web.HttpUtility.ParseQueryString(searchResult.SearchMetadata.NextResults);
                string[] maxIdValues = queryParams.GetValues(MAX_ID);
                maxId = maxIdValues != null && maxIdValues.Length > 0 ? maxIdValues[0] : string.Empty;
                if (string.IsNullOrEmpty(maxId))
                {
                    break;
                }
            }

            return serviceResponse;
        }

        /// <summary>
        /// Each client retries up to DEFAULT_RETRY_COUNT times on closed connections, network
        /// errors, timeouts and TwitterRetryResultCondition. The TWITTER_API_URL environment
        /// variable, when set, replaces the default API host.
        /// </summary>
        public RestClient CreateClient()
        {
            RetryPolicy retryPolicy = new RetryPolicy { RetryCount = DEFAULT_RETRY_COUNT };
            retryPolicy.RetryOn(new ConnectionClosed(), new NetworkError(), new Timeout(), new TwitterRetryResultCondition());
            return new RestClient { RetryPolicy = retryPolicy, Authority = Environment.GetEnvironmentVariable("TWITTER_API_URL") ?? TWITTER_SECURE_REST_API_BASE };
        }

        /// <summary>
        /// Builds OAuth protected-resource credentials signed with HMAC-SHA1 and sent in the
        /// Authorization header. A null credentials object throws NullReferenceException here.
        /// </summary>
        private static IWebCredentials GenerateCredentialsForSigning(TwitterOAuthCredentials aTwitterOAuthCredentials)
        {
            return new OAuthCredentials
            {
                Type = OAuthType.ProtectedResource,
                SignatureMethod = OAuthSignatureMethod.HmacSha1,
                ParameterHandling = OAuthParameterHandling.HttpAuthorizationHeader,
                ConsumerKey = aTwitterOAuthCredentials.ConsumerKey,
                ConsumerSecret = aTwitterOAuthCredentials.ConsumerKeySecret,
                Token = aTwitterOAuthCredentials.AccessToken,
                TokenSecret = aTwitterOAuthCredentials.AccessTokenSecret
            };
        }

        /// <summary>
        /// Returns the deserialized body on 200 OK and null otherwise. Only a JsonReaderException
        /// on an OK body makes it resend, up to DEFAULT_RETRY_COUNT times. Any non-OK status stops
        /// at once and is copied onto aServiceResponse, and a 400 body is also parsed into
        /// RestError.
        /// </summary>
        private static T Request<T>(Dictionary<string, string> parameters, IRestClient aRestClient, TwitterServiceResponse aServiceResponse) where T : class
        {
            RestRequest request = new RestRequest();
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                request.AddParameter(pair.Key, pair.Value);
            }

            T result = null;
            for (int retryIndex = 0; retryIndex < DEFAULT_RETRY_COUNT; retryIndex++)
            {
                using (RestResponse response = aRestClient.Request(request))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        try
                        {
                            result = (T)JsonConvert.DeserializeObject(response.Content, typeof(T));
                            break;
                        }
                        catch (JsonReaderException)
                        {
                            // Deserialization error. Just want to requery the twitter service, so do nothing.
                        }

                        // Reached only after a JsonReaderException; continue skips the break below
                        // so the same request is sent again.
                        continue;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(response.Content) && response.StatusCode == HttpStatusCode.BadRequest)
                        {
                            try
                            {
                                aServiceResponse.RestError = (DTO.ErrorList)JsonConvert.DeserializeObject(response.Content, typeof(DTO.ErrorList));
                            }
                            catch (JsonReaderException)
                            {
                            }
                        }

                        // Overwrites any earlier code on the shared response, so after several
                        // pages it holds the most recent failure.
                        aServiceResponse.StatusCode = response.StatusCode;
                        aServiceResponse.InnerException = response.InnerException;
                    }

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The paging loop shared by the timeline, list and favourites fetches. An invalid request
        /// throws before any network call.
        /// </summary>
        private TwitterServiceResponse SendRequest(TwitterServiceRequest aServiceRequest, bool anIncludeCoordinates, INotificationToken aNotificationToken)
        {
            if (!aServiceRequest.IsValid)
            {
                throw new ArgumentException("Invalid service request.", "aServiceRequest");
            }

            aNotificationToken.UpdateProgressMessage(Resources.TwitterCaptureProgress_CaptureTweet);
            TwitterServiceResponse serviceResponse = new TwitterServiceResponse();
            HashSet<long> uniqueIds = new HashSet<long>();
            RestClient client = myClientFactory.CreateClient();
            client.VersionPath = VERSION_PATH;
            client.Path = aServiceRequest.Path;
            client.Credentials = GenerateCredentialsForSigning(aServiceRequest.OAuthCredentials);

            string maxId = string.Empty;
            for (int currentPage = 0; currentPage < aServiceRequest.TotalPages; currentPage++)
            {
                // A fresh copy for each page keeps count and max_id out of
                // aServiceRequest.Parameters, so the Add calls below never meet a duplicate key.
                Dictionary<string, string> parameters = new Dictionary<string, string>(aServiceRequest.Parameters);
                parameters.Add(COUNT, aServiceRequest.StatusesPerPage.ToString(CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(maxId))
                {
                    parameters.Add(MAX_ID, maxId);
                }

                List<DTO.Status> output = Request<List<DTO.Status>>(parameters, client, serviceResponse);

                if (output == null || output.Count == 0 || aNotificationToken.CancellationPending)
                {
                    break;
                }

                if (anIncludeCoordinates)
                {
                    SetCoordinates(output, uniqueIds, aNotificationToken);
                }

                foreach (DTO.Status status in output)
                {
                    if (!uniqueIds.Contains(status.Id))
                    {
                        uniqueIds.Add(status.Id);
                        serviceResponse.Statuses.Add(status);
                    }
                }

                aNotificationToken.UpdateProgressMessage(string.Format(Resources.TwitterCaptureProgress_ProgressUpdate, serviceResponse.Statuses.Count));
                if (aNotificationToken.CancellationPending)
                {
                    break;
                }

                // max_id is inclusive, so the next page asks for ids below the last one seen; for
                // example, a page ending at id 1000 leads to a request with max_id 999.
                maxId = (output[output.Count - 1].Id - 1).ToString(CultureInfo.InvariantCulture);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Looks up one screen name and returns the first user, or null when the call fails or
        /// finds none. A failure is recorded on aServiceResponse.
        /// </summary>
        private DTO.User GetUser(string aScreenName, TwitterServiceResponse aServiceResponse, TwitterOAuthCredentials anAuthenticationCredentials)
        {
            RestClient client = myClientFactory.CreateClient();
            client.VersionPath = VERSION_PATH;
            client.Path = "users/lookup.json";
            client.Credentials = GenerateCredentialsForSigning(anAuthenticationCredentials);
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add(SCREEN_NAME, aScreenName);

            List<DTO.User> output = Request<List<DTO.User>>(parameters, client, aServiceResponse);
            if (output != null && output.Count > 0)
            {
                return output[0];
            }

            return null;
        }

        /// <summary>
        /// Gathers the distinct, non-empty locations of each status's user and of any retweeted
        /// author, skipping statuses whose ids are already in aUniqueIds. It geocodes them in one
        /// batch and writes each matching GeoName back onto those users. It does nothing when there
        /// is no geocoder.
        /// </summary>
        public void SetCoordinates(List<DTO.Status> aStatuses, HashSet<long> aUniqueIds, INotificationToken aNotificationToken)
        {
            if (myGeoCoderService == null)
            {
                return;
            }

            HashSet<string> locations = new HashSet<string>();
            foreach (DTO.Status status in aStatuses)
            {
                if (!aUniqueIds.Contains(status.Id))
                {
                    if (status.User != null && !string.IsNullOrEmpty(status.User.Location) && !locations.Contains(status.User.Location))
                    {
                        locations.Add(status.User.Location);
                    }

                    if (status.RetweetedStatus != null && status.RetweetedStatus.User != null && !locations.Contains(status.RetweetedStatus.User.Location) && !string.IsNullOrEmpty(status.RetweetedStatus.User.Location))
                    {
                        locations.Add(status.RetweetedStatus.User.Location);
                    }
                }
            }

            // A location the geocoder leaves out of the dictionary simply leaves that user without
            // a coordinate.
            Dictionary<string, GeoName> result = myGeoCoderService.GeoCodeLocations(locations, aNotificationToken);
            foreach (DTO.Status status in aStatuses)
            {
                // Uses the same id filter as the first pass, so only statuses about to be added
                // are updated.
                if (!aUniqueIds.Contains(status.Id))
                {
                    if (status.User != null && !string.IsNullOrEmpty(status.User.Location) && result.ContainsKey(status.User.Location))
                    {
                        status.User.Coordinate = result[status.User.Location];
                    }

                    if (status.RetweetedStatus != null && status.RetweetedStatus.User != null && !string.IsNullOrEmpty(status.RetweetedStatus.User.Location) && result.ContainsKey(status.RetweetedStatus.User.Location))
                    {
                        status.RetweetedStatus.User.Coordinate = result[status.RetweetedStatus.User.Location];
                    }
                }
            }
        }
    }
}
