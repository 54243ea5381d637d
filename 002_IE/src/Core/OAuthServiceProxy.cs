/*
 * Runs the three steps of an OAuth 1.0a sign-in with Hammock. First a request token is fetched,
 * then the user approves it through an authentication provider, and the token and verifier are
 * read from the final redirect URL. Last, these are exchanged for an access token and secret. The
 * steps must run in that order because each takes the outputs of the one before. Every request
 * goes through one shared RestClient whose Credentials each step replaces, and each method returns
 * true only when all the values it needs were found.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Web;
using Hammock;
using Hammock.Authentication.OAuth;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
  public class OAuthServiceProxy : IOAuthServiceProxy
  {
    private readonly RestClient myRestClient;
    private readonly IAuthenticationProvider myAuthenticationProvider;
   
    public OAuthServiceProxy(RestClient aClient, IAuthenticationProvider anAuthenticationProvider)
    {
      myRestClient = aClient;
      myAuthenticationProvider = anAuthenticationProvider;
    }


    public bool AuthenticateRequestToken(string aConsumerKey, string aConsumerKeySecret, string aCallbackUrl, string aPath, out string aRequestToken, out string aRequestTokenSecret)
    {
      // Both outputs stay empty unless the token and the secret are both found in the response.
      aRequestToken = string.Empty;
      aRequestTokenSecret = string.Empty;

      // Requests are signed with HMAC-SHA1 and the OAuth parameters go in the Authorization
      // header. The callback URL is sent only in this request-token step.
      var creds = new OAuthCredentials
      {
        Type = OAuthType.RequestToken,
        SignatureMethod = OAuthSignatureMethod.HmacSha1,
        ParameterHandling = OAuthParameterHandling.HttpAuthorizationHeader,
        ConsumerKey = aConsumerKey,
        ConsumerSecret = aConsumerKeySecret,
        CallbackUrl = aCallbackUrl,
      };
      myRestClient.Credentials = creds;

      var request = new RestRequest { Path = aPath };

      var response = myRestClient.Request(request);
      // The body is form-encoded, for example "oauth_token=abc&oauth_token_secret=xyz" parses into
      // those two keys. A missing key reads as null and makes the call fail.
      if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
      {
        NameValueCollection values = HttpUtility.ParseQueryString(response.Content);
        var token = values["oauth_token"];
        var tokenSecret = values["oauth_token_secret"];

        if (token != null && tokenSecret != null)
        {
          aRequestToken = token;
          aRequestTokenSecret = tokenSecret;
          return true;
        }
      }
      return false;
    }

    public bool RequestUserAuthentication(string aScreenName, string requestToken, AuthenticationRequest anAuthenticationRequest, out string requestVerifier, out string authorisationToken)
    {
      requestVerifier = string.Empty;
      authorisationToken = string.Empty;

      var response = myAuthenticationProvider.Authenticate(anAuthenticationRequest);
      if (response != null && response.Success)
      {
        // The final URL is the callback redirect, and its query carries oauth_token and
        // oauth_verifier. If false is returned below, one of the outputs may already hold the
        // value that was found.
        var collection = HttpUtility.ParseQueryString(response.FinalUrl.Query);

        authorisationToken = collection["oauth_token"];
        requestVerifier = collection["oauth_verifier"];

        if (null == authorisationToken || null == requestVerifier)
        {
          return false;
        }
        return true;
      }
      return false;
    }

    public bool AuthenticateExchangeRequestTokenForAccessToken(string aConsumerKey, string aConsumerKeySecret, string anAuthorisationToken, string aRequestTokenSecret, string aRequestVerifier, string aPath, out string anAccessToken, out string anAccessTokenSecret, out string aScreenName)
    {
      anAccessToken = string.Empty;
      anAccessTokenSecret = string.Empty;
      aScreenName = string.Empty;

      // Signs with the approved token, the request token secret and the verifier from the earlier
      // steps.
      var creds = new OAuthCredentials
      {
        Type = OAuthType.AccessToken,
        SignatureMethod = OAuthSignatureMethod.HmacSha1,
        ParameterHandling = OAuthParameterHandling.HttpAuthorizationHeader,
        ConsumerKey = aConsumerKey,
        ConsumerSecret = aConsumerKeySecret,
        Token = anAuthorisationToken,
        TokenSecret = aRequestTokenSecret,
        Verifier = aRequestVerifier
      };
      myRestClient.Credentials = creds;

      var request = new RestRequest { Path = aPath };

      var response = myRestClient.Request(request);
      if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
      {
        NameValueCollection values = HttpUtility.ParseQueryString(response.Content);
        var token = values["oauth_token"];
        var tokenSecret = values["oauth_token_secret"];
        if (token != null && tokenSecret != null)
        {
          anAccessToken = token;
          anAccessTokenSecret = tokenSecret;
          // screen_name is optional, so when it is absent aScreenName stays empty and the call
          // still succeeds.
          if(values["screen_name"]!=null)
          {
            aScreenName = values["screen_name"];
          }
          return true;
        }
      }
      return false;
    }
  }

}
