/*
 * Declares the three steps of an OAuth handshake, each returning a success flag with its results
 * in out parameters: get a request token, have the user authorise it, then exchange it for an
 * access token. The token from the first call feeds the second, whose verifier and authorisation
 * token feed the third.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    public interface IOAuthServiceProxy
    {
        bool AuthenticateRequestToken(string aConsumerKey, string aConsumerKeySecret, string aCallbackUrl,
                                      string aPath, out string aRequestToken, out string aRequestTokenSecret);

        bool RequestUserAuthentication(string aScreenName, string requestToken, AuthenticationRequest anAuthenticationRequest,
                                       out string requestVerifier, out string authorisationToken);

        /// <summary>
        /// This call also needs the request token secret from the first step. It is the only step
        /// that yields the user's screen name.
        /// </summary>
        bool AuthenticateExchangeRequestTokenForAccessToken(string aConsumerKey, string aConsumerKeySecret,
                                                            string anAuthorisationToken, string aRequestTokenSecret,
                                                            string aRequestVerifier, string aPath,
                                                            out string anAccessToken, out string anAccessTokenSecret,
                                                            out string aScreenName);
    }
}
