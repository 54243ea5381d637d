/*
 * Gets a Facebook OAuth access token for a context, reusing a stored credential while it has not
 * expired. Authenticate first looks in the credential store by the context's logged-in user id.
 * Otherwise CreateContext fetches the client id from the NCapture service, builds the dialog URL,
 * lets the authentication provider run the login, and parses the token and expiry from the
 * fragment of the final URL. Both paths write the token into the shared FacebookContext, and a new
 * token is saved to local credential storage under the service GUID.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO;
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.DTO;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// Defines a Facebook Authentication Service.
    /// </summary>
    public class FacebookAuthenticationService : IFacebookAuthenticationService
    {
        /// <summary>
        /// Keys the credential store entries and the application info lookup for Facebook.
        /// </summary>
        public static readonly Guid FACEBOOK_SERVICE_GUID = new Guid("DFE7BD94-5C1F-43F4-9131-0DD1D9702A15");
 
        /// <summary>
        /// An environment variable of this name overrides the base web address. The callback and
        /// dialog URLs are rebuilt from it on every read.
        /// </summary>
        public static string FACEBOOK_WWW_URL { get { return Environment.GetEnvironmentVariable("FACEBOOK_WWW_URL") ?? "https://www.facebook.com"; } }
        public static string CALLBACK_URL { get { return FACEBOOK_WWW_URL + "/connect/login_success.html"; } }
        /// <summary>
        /// response_type=token makes the token come back in the URL fragment, which both
        /// FacebookAuthenticationRequest and CreateContext read; {0} takes the client id.
        /// </summary>
        public static string AUTHENTICATION_DIALOG_URL { get { return FACEBOOK_WWW_URL + "/dialog/oauth?client_id={0}&redirect_uri=" + CALLBACK_URL + "&response_type=token"; } }
        /// <summary>
        /// Lifetime in seconds, used when the response carries no expires_in.
        /// </summary>
        public const double DEFAULT_EXPIRATION = 3600.0;

        /// <summary>
        /// Scopes appended to the dialog URL after &amp;scope=, each followed by a comma.
        /// </summary>
        private static readonly List<string> PERMISSIONS = new List<string>
                                                              {
                                                                    "groups_access_member_info",
                                                                    "pages_messaging"
                                                              };

        private IFacebookServiceProxy myFacebookServiceProxy;
        private IAuthenticationProvider myAuthenticationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="FacebookAuthenticationService"/> class.
        /// </summary>
        /// <param name="aFacebookProxy">The facebook proxy.</param>
        /// <param name="anAuthenticationProvider">The authentication provider.</param>
        public FacebookAuthenticationService(IFacebookServiceProxy aFacebookProxy, IAuthenticationProvider anAuthenticationProvider)
        {
            this.myFacebookServiceProxy = aFacebookProxy;
            this.myAuthenticationProvider = anAuthenticationProvider;
        }

        /// <summary>
        /// Invalidates any existing credentials saved for the account.
        /// </summary>
        /// <param name="anAccountName">Name of the account.</param>
        public void InvalidateCredentials(string anAccountName)
        {
            // Removes the stored entry for this service and account name; CreateContext calls it
            // before its first save for a newly fetched user id.
            LocalServices.Instance.CredentialStorageService.Remove(FACEBOOK_SERVICE_GUID, anAccountName);
        }

        /// <summary>
        /// Creates the context - authenticates the user with Facebook and returns the login token.
        /// </summary>
        /// <returns>The access token.</returns>
        public bool CreateContext(FacebookContext facebookContext, INotificationToken aNotificationToken)
        {
            string clientId;
            // Without application info from the NCapture service no dialog URL can be built, so
            // this throws instead of returning false.
            if (!GetFacebookApplicationCredentials(out clientId))
            {
                throw new AuthenticationException(ZENMEREX.NCapture.IE.Extension.Properties.Resources.NCaptureService_Error);
            }

            string authenticationUrl = string.Format(AUTHENTICATION_DIALOG_URL, clientId);
            authenticationUrl += "&scope=";
            // With the two scopes, the URL ends in
            // &scope=groups_access_member_info,pages_messaging, including the final comma.
            PERMISSIONS.ForEach(permission => authenticationUrl = authenticationUrl + permission + ",");
            var request = new FacebookAuthenticationRequest(authenticationUrl, CALLBACK_URL);

            // The provider shows the login page and uses the request's GetStage to know when to
            // stop. A null or unsuccessful response falls through to return false.
            AuthenticationResponse response = myAuthenticationProvider.Authenticate(request);
            if(response != null && response.Success)
            {
                // Drops the leading '#' so the fragment can be parsed like a query string of
                // name=value pairs.
                string loginResult = response.FinalUrl.Fragment.Substring(1);

                // ...and break down the resulting URL
                NameValueCollection nvc = HttpUtility.ParseQueryString(loginResult);
                string accessToken = null;

                string[] accessTokenRes = nvc.GetValues("access_token");
                if (accessTokenRes != null && accessTokenRes.Length > 0)
                {
                    accessToken = nvc.GetValues("access_token")[0];
                }

                // Check that the token hasn't been filled in - this means they aborted the login request.
                if ((aNotificationToken != null && aNotificationToken.CancellationPending) || accessToken == null)
                {
                    // A pending cancellation or a missing token both count as an unfinished login,
                    // so nothing is stored or set.
                    return false;
                }
                else
                {
                    if (accessToken != null)
                    {
                        double expiresIn = DEFAULT_EXPIRATION;
                        string[] expiresInRes = nvc.GetValues("expires_in");
                        if (expiresInRes != null && expiresInRes.Length > 0)
                        {
                            // expires_in is read as seconds; a value that is not a number makes
                            // double.Parse throw.
                            expiresIn = double.Parse(nvc.GetValues("expires_in")[0]);
                        }

                        // For example, with no expires_in the expiry is one hour after the current
                        // UTC time.
                        DateTime expiry = DateTime.UtcNow.AddSeconds(expiresIn);

                        // The user id is fetched with the new token only when the context has none
                        // yet. In that case older credentials under that id are removed before the
                        // first save.
                        if (string.IsNullOrEmpty(facebookContext.LoggedInUsertId))
                        {
                            FacebookServiceResponse objectResult = myFacebookServiceProxy.GetLoggedUserId(accessToken);
                            LoggedInUser user = objectResult.loggedInUser;
                            facebookContext.LoggedInUsertId = user.Id;

                            // Store the credential details

                            // Remove any old instances
                            InvalidateCredentials(facebookContext.LoggedInUsertId);
                            Core.LocalServices.Instance.CredentialStorageService.AddCredentials(new Credentials(FACEBOOK_SERVICE_GUID, facebookContext.LoggedInUsertId, accessToken, expiry));
                        }

                        // The token goes into the context in both cases. The credential saved next
                        // uses the context's user id, whether it was just fetched or was already
                        // set.
                        facebookContext.OAuthAccessToken = accessToken;

                        // Store the credential details
                        LocalServices.Instance.CredentialStorageService.AddCredentials(new Credentials(FACEBOOK_SERVICE_GUID, facebookContext.LoggedInUsertId, accessToken, expiry));

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Authenticate implementation for Facebook.
        /// </summary>
        /// <returns>True if the user has authenticated.</returns>
        public bool Authenticate(FacebookContext aFacebookContext, INotificationToken aNotificationToken)
        {
            string clientId;
            if (!GetFacebookApplicationCredentials(out clientId))
            {
                throw new AuthenticationException(ZENMEREX.NCapture.IE.Extension.Properties.Resources.NCaptureService_Error);
            }

            // Authentication includes a check first if the user has logged in already
            if (aFacebookContext != null && !string.IsNullOrEmpty(aFacebookContext.LoggedInUsertId) && string.Compare(aFacebookContext.LoggedInUsertId, "0", true) != 0)
            {
                // Skipped when the context is null, has no user id, or the id is "0". A stored
                // credential is reused only while its UtcExpiry is still in the future; otherwise
                // a new login runs.
                Credentials existingCredentials = Core.LocalServices.Instance.CredentialStorageService.GetCredentials(FACEBOOK_SERVICE_GUID, aFacebookContext.LoggedInUsertId);
                if (existingCredentials != null && existingCredentials.UtcExpiry > DateTime.UtcNow)
                {
                    aFacebookContext.OAuthAccessToken = existingCredentials.OAuthToken;
                    return true;
                }
            }

            return CreateContext(aFacebookContext, aNotificationToken);
        }

        /// <summary>
        /// Gets the facebook application credentials from the server.
        /// </summary>
        private bool GetFacebookApplicationCredentials(out string aClientId)
        {
            // The application info's Token serves as the OAuth client id. When the info is null,
            // the out value is null and the method returns false.
            ServiceApplicationInfo info = Core.LocalServices.Instance.NCaptureServiceProxy.GetApplicationInfo(FACEBOOK_SERVICE_GUID);
            aClientId = null;

            if (info != null)
            {
                aClientId = info.Token;
                return true;
            }

            return false;
        }

    }
}
