using System;
using ZENMEREX.NCapture.IE.Extension.Core;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// The user's step of the Twitter OAuth 1.0a sign-in: Twitter's authorize page, complete when Twitter redirects to the callback with the verifier.
    /// </summary>
    public class TwitterAuthenticationRequest : AuthenticationRequest
    {
        private Uri myCompletionUrl;

        public TwitterAuthenticationRequest(string anAuthenticationPageUrl, string aCompleteUrl)
            : base(anAuthenticationPageUrl)
        {
            // Throws when the callback URL is not absolute, since new Uri needs a full URL.
            myCompletionUrl = new Uri(aCompleteUrl);
        }

        public override string UserBlurb
        {
            get { return Properties.Resources.TwitterAuthentication_UserBlurb; }
        }

        public override AuthenticationStage GetStage(Uri aRedirectUri)
        {
            // Only the path is compared, ignoring case, so the host and query of the redirect
            // don't matter; every other page keeps sign-in going.
            if (aRedirectUri.AbsolutePath.Equals(myCompletionUrl.AbsolutePath, StringComparison.InvariantCultureIgnoreCase))
            {
                // Twitter sends oauth_verifier when the user allowed the access, "denied" otherwise
                return aRedirectUri.Query.Contains("oauth_verifier") ? AuthenticationStage.Complete : AuthenticationStage.Aborted;
            }

            return AuthenticationStage.NotComplete;
        }
    }
}
