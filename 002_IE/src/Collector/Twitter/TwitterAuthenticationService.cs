using System;
using Hammock;
using ZENMEREX.NCapture.IE.Extension.Collector.Twitter.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.DTO;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// Signs the user in to Twitter (OAuth 1.0a) with NCapture's Twitter application and keeps the access token in the credential store.
    /// </summary>
    public class TwitterAuthenticationService : ITwitterAuthenticationService
    {
        /// <summary>
        /// Key of Twitter in the credential store and for the application info; changing it leaves
        /// the stored tokens unreachable.
        /// </summary>
        public static readonly Guid TWITTER_SERVICE_GUID = new Guid("E38DA774-4A3B-4923-BEAA-DB47FA6BABF4");

        public const string REQUEST_TOKEN_PATH = "/oauth/request_token";
        public const string AUTHORIZE_PATH = "/oauth/authorize?oauth_token={0}";
        public const string ACCESS_TOKEN_PATH = "/oauth/access_token";
        public const string CALLBACK_PATH = "/oauth/callback";

        private IAuthenticationProvider myAuthenticationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="TwitterAuthenticationService"/> class.
        /// </summary>
        /// <param name="aTwitterServiceProxy">The twitter proxy (not needed: the access token step names the user).</param>
        /// <param name="anAuthenticationProvider">The authentication provider that runs the user's step.</param>
        public TwitterAuthenticationService(ITwitterServiceProxy aTwitterServiceProxy, IAuthenticationProvider anAuthenticationProvider)
        {
            this.myAuthenticationProvider = anAuthenticationProvider;
        }

        /// <summary>
        /// Invalidates any existing credentials saved for the account.
        /// </summary>
        /// <param name="anAccountName">The screen name.</param>
        public void InvalidateCredentials(string anAccountName)
        {
            LocalServices.Instance.CredentialStorageService.Remove(TWITTER_SERVICE_GUID, anAccountName);
        }

        /// <summary>
        /// Sets the context's credentials: the stored ones of the screen name, else those of a new sign-in.
        /// </summary>
        /// <returns>True if the user is authenticated.</returns>
        public bool Authenticate(TwitterContext aTwitterContext, INotificationToken aNotificationToken, string aScreenName)
        {
            // The consumer key and secret come from the NCapture service; without them no request
            // can be signed, so this throws rather than returning false.
            ServiceApplicationInfo application = LocalServices.Instance.NCaptureServiceProxy.GetApplicationInfo(TWITTER_SERVICE_GUID);
            if (application == null)
            {
                throw new AuthenticationException(Properties.Resources.NCaptureService_Error);
            }

            // Without a screen name the stored credentials can't be looked up, so a new sign-in
            // always follows.
            if (!string.IsNullOrEmpty(aScreenName))
            {
                Credentials existingCredentials = LocalServices.Instance.CredentialStorageService.GetCredentials(TWITTER_SERVICE_GUID, aScreenName);
                // Expired or missing credentials fall through to a sign-in; tokens stored by
                // SignIn expire at DateTime.MaxValue, so they are reused until invalidated.
                if (existingCredentials != null && existingCredentials.UtcExpiry > DateTime.UtcNow)
                {
                    aTwitterContext.OAuthCredentials = CreateCredentials(application, existingCredentials.OAuthToken, existingCredentials.OAuthTokenSecret);
                    return true;
                }
            }

            return SignIn(aTwitterContext, aNotificationToken, aScreenName, application);
        }

        /// <summary>
        /// Gets a request token, lets the user authorize it and exchanges it for the access token, which is stored.
        /// </summary>
        private bool SignIn(TwitterContext aTwitterContext, INotificationToken aNotificationToken, string aScreenName, ServiceApplicationInfo anApplication)
        {
            // When the TWITTER_API_URL environment variable is set it replaces the API host, and
            // the callback is built on the same authority.
            string authority = Environment.GetEnvironmentVariable("TWITTER_API_URL") ?? TwitterServiceProxy.TWITTER_SECURE_REST_API_BASE;
            string callbackUrl = authority + CALLBACK_PATH;
            IOAuthServiceProxy oAuthProxy = new OAuthServiceProxy(new RestClient { Authority = authority }, myAuthenticationProvider);

            string requestToken, requestTokenSecret, verifier, authorisationToken, accessToken, accessTokenSecret, screenName;
            if (!oAuthProxy.AuthenticateRequestToken(anApplication.Token, anApplication.TokenSecret, callbackUrl, REQUEST_TOKEN_PATH, out requestToken, out requestTokenSecret))
            {
                return false;
            }

            string authorizeUrl = authority + string.Format(AUTHORIZE_PATH, Uri.EscapeDataString(requestToken));
            if (!string.IsNullOrEmpty(aScreenName))
            {
                authorizeUrl += "&screen_name=" + Uri.EscapeDataString(aScreenName);
            }

            var request = new TwitterAuthenticationRequest(authorizeUrl, callbackUrl);
            // A cancellation during the user's step stops before the access token exchange, so
            // nothing is stored.
            if (!oAuthProxy.RequestUserAuthentication(aScreenName, requestToken, request, out verifier, out authorisationToken)
                || (aNotificationToken != null && aNotificationToken.CancellationPending))
            {
                return false;
            }

            // The exchange returns the screen name that authorized; credentials are stored under
            // it, which differs from aScreenName when the user signed in as another account.
            if (!oAuthProxy.AuthenticateExchangeRequestTokenForAccessToken(anApplication.Token, anApplication.TokenSecret, authorisationToken, requestTokenSecret, verifier, ACCESS_TOKEN_PATH, out accessToken, out accessTokenSecret, out screenName))
            {
                return false;
            }

            // Twitter's access tokens don't expire: they stay until the user revokes them
            LocalServices.Instance.CredentialStorageService.AddCredentials(new Credentials(TWITTER_SERVICE_GUID, screenName, accessToken, accessTokenSecret, DateTime.MaxValue));
            aTwitterContext.OAuthCredentials = CreateCredentials(anApplication, accessToken, accessTokenSecret);
            return true;
        }

        /// <summary>
        /// Pairs the application's consumer key and secret with the user's access token and secret.
        /// </summary>
        private static TwitterOAuthCredentials CreateCredentials(ServiceApplicationInfo anApplication, string anAccessToken, string anAccessTokenSecret)
        {
            return new TwitterOAuthCredentials
            {
                ConsumerKey = anApplication.Token,
                ConsumerKeySecret = anApplication.TokenSecret,
                AccessToken = anAccessToken,
                AccessTokenSecret = anAccessTokenSecret
            };
        }
    }
}
