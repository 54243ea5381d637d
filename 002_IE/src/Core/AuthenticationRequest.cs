using System;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
	/// <summary>
	/// Defines a request for authentication.
	/// </summary>
    public abstract class AuthenticationRequest
    {
        /// <summary>
        /// The class is abstract, so only subclasses reach this constructor. The URL is stored
        /// without any check.
        /// </summary>
        public AuthenticationRequest(string anAuthenticationPageUrl)
        {
			AuthenticationPageUrl = anAuthenticationPageUrl;
        }

		/// <summary>
		/// Get if the authentication is complete, not complete or aborted.
		/// </summary>
		public abstract AuthenticationStage GetStage(Uri aRedirectUri);

		/// <summary>
		/// The URL that is loaded to display the authentication page.
		/// </summary>
		public string AuthenticationPageUrl { get; protected set; }

		/// <summary>
		/// Gets the user blurb.
		/// </summary>
		/// <value>The user blurb.</value>
		public abstract string UserBlurb { get; }
	}
}
