// Stands in for the Hammock library: the OAuth 1.0a settings the NCapture add-on chooses.
namespace Hammock.Authentication.OAuth
{
	/// <summary>
	/// The step of the OAuth 1.0a flow a request belongs to.
	/// </summary>
	public enum OAuthType
	{
		RequestToken,
		AccessToken,
		ProtectedResource
	}

	/// <summary>
	/// How the request is signed.
	/// </summary>
	public enum OAuthSignatureMethod
	{
		HmacSha1
	}

	/// <summary>
	/// Where the OAuth parameters travel.
	/// </summary>
	public enum OAuthParameterHandling
	{
		HttpAuthorizationHeader
	}
}
