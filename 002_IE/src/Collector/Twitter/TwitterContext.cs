/*
 * A mutable description of which Twitter page or query a capture targets, together with the
 * credentials and options used to fetch it. TwitterUrlMapper.GetContext returns one for a page.
 * TwitterDataCollector.CollectData then overwrites IncludeRetweets and IncludeCoordinate and
 * passes the context to the service manager. Every flag starts false.
 */
using ZENMEREX.NCapture.IE.Extension.Core;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    public class TwitterContext
    {
        /// <summary>
        /// The string fields start empty, so their getters return empty strings rather than null
        /// until something is assigned. The setters store whatever they are given, null included.
        /// </summary>
        private string myScreenName = string.Empty;
        private bool myIsProfilePage = false;
        /// <summary>
        /// ProfilePage and SearchResultsFormat have no initializer, so they start at their enum's
        /// default value.
        /// </summary>
        private TwitterProfilePage myProfilePage;
        private string myListName = string.Empty;
        private string myQuery = string.Empty;
        private TwitterSearchResultsFormat mySearchResultsFormat;
        private bool myIncludeRetweets = false;
        private bool myWithReplies = false;
        private bool myIncludeCoordinate = false;

        public TwitterOAuthCredentials OAuthCredentials { get; set; }

        /// <summary>
        /// When this is null or empty, CollectData tells its caller that a refresh is required.
        /// </summary>
        public string LoggedInUserScreenName { get; set; }

        public string ScreenName
        {
            get { return myScreenName; }
            set { myScreenName = value; }
        }

        public bool IsProfilePage
        {
            get { return myIsProfilePage; }
            set { myIsProfilePage = value; }
        }

        public TwitterProfilePage ProfilePage
        {
            get { return myProfilePage; }
            set { myProfilePage = value; }
        }

        public string ListName
        {
            get { return myListName; }
            set { myListName = value; }
        }

        public string Query
        {
            get { return myQuery; }
            set { myQuery = value; }
        }

        public TwitterSearchResultsFormat SearchResultsFormat
        {
            get { return mySearchResultsFormat; }
            set { mySearchResultsFormat = value; }
        }

        public bool IncludeRetweets
        {
            get { return myIncludeRetweets; }
            set { myIncludeRetweets = value; }
        }

        public bool WithReplies
        {
            get { return myWithReplies; }
            set { myWithReplies = value; }
        }

        public bool IncludeCoordinate
        {
            get { return myIncludeCoordinate; }
            set { myIncludeCoordinate = value; }
        }
    }
}
