using System.Collections.Generic;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// A paged request for statuses: the API path, its parameters and how many pages of how many statuses to fetch.
    /// </summary>
    public class TwitterServiceRequest
    {
        public TwitterServiceRequest()
        {
            Parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Relative to the "1.1" version path, e.g. "statuses/user_timeline.json".
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Sent on every page. SendRequest adds count and max_id itself, so neither may be set
        /// here.
        /// </summary>
        public Dictionary<string, string> Parameters { get; private set; }

        public int StatusesPerPage { get; set; }

        public int TotalPages { get; set; }

        public TwitterOAuthCredentials OAuthCredentials { get; set; }

        /// <summary>
        /// Whether the request names a path, asks for at least one status and page, and has credentials to sign it.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(Path) && StatusesPerPage > 0 && TotalPages > 0 && OAuthCredentials != null;
            }
        }
    }
}
