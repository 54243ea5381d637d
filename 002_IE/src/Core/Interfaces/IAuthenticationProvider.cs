namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    /// <summary>
    /// Lets the user sign in to a web service: shows the request's page and follows its redirects until the request is complete or aborted.
    /// </summary>
    public interface IAuthenticationProvider
    {
        /// <summary>
        /// Runs the user's sign-in for the given request.
        /// </summary>
        /// <returns>The outcome, with the URL the sign-in ended on.</returns>
        AuthenticationResponse Authenticate(AuthenticationRequest anAuthenticationRequest);
    }
}
