/*
 * Tells the authentication provider how far a Facebook login in the browser has got, by checking
 * each redirect URI against the completion URL.
 */
using System;
using ZENMEREX.NCapture.IE.Extension.Core;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    public class FacebookAuthenticationRequest : AuthenticationRequest
    {
        private Uri myCompletionUrl;

        public FacebookAuthenticationRequest(string anAuthenticationPageUrl, string aCompleteUrl)
		    : base(anAuthenticationPageUrl)
        {
            myCompletionUrl = new Uri(aCompleteUrl);
        }

		public override string UserBlurb
	    {
		    get { return Properties.Resources.FacebookAuthentication_UserBlurb; }
	    }

	    public override AuthenticationStage GetStage(Uri aRedirectUri)
	    {
		    // Paths are compared ignoring case, and the host and query are ignored. On the
		    // completion path, a fragment holding access_token means success; any other fragment
		    // means the login ended without a token.
		    if (aRedirectUri.AbsolutePath.Equals(myCompletionUrl.AbsolutePath, StringComparison.InvariantCultureIgnoreCase))
		    {
			    if (aRedirectUri.Fragment.Contains("access_token"))
			    {
				    return AuthenticationStage.Complete;
			    }
			    else
			    {
				    return AuthenticationStage.Aborted;
			    }
		    }

		    // A redirect to a path ending in home.php is treated as aborted rather than left
		    // waiting; every other path stays NotComplete.
		    if(aRedirectUri.AbsolutePath.EndsWith("home.php", StringComparison.CurrentCultureIgnoreCase))
		    {
				// This shouldn't happen, but just in case!
			    return AuthenticationStage.Aborted;
		    }

		    return AuthenticationStage.NotComplete;
	    }
    }
}
