namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// The OAuth 1.0a keys that sign the requests to Twitter: the application's and the signed-in user's.
    /// </summary>
    public class TwitterOAuthCredentials
    {
        /// <summary>
        /// ConsumerKey and its secret name the application; AccessToken and its secret name the
        /// user.
        /// </summary>
        public string ConsumerKey { get; set; }

        public string ConsumerKeySecret { get; set; }

        public string AccessToken { get; set; }

        public string AccessTokenSecret { get; set; }
    }
}
