namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    
    /// <summary>
    /// Represents OAuth token credentials
    /// </summary>
    public class Credentials
    {
        /// <summary>
        /// Initializes a new Instance.
        /// </summary>
        public Credentials()
        {
        }

        /// <summary>
        /// Initializes a new Instance and sets all the required parameters.
        /// </summary>
        /// <param name="aServiceIdentifier">The service identifier the credentials belong to.</param>
        /// <param name="aUser">The user the cridentials belong to.</param>
        /// <param name="anOAuthToken">The OAuth token.</param>
        /// <param name="anExpiryUtc">The Utc time when the token will expire.</param>
        public Credentials(Guid aServiceIdentifier, String aUser, String anOAuthToken, DateTime anExpiryUtc)
            : this(aServiceIdentifier, aUser, anOAuthToken, String.Empty, anExpiryUtc)
        {
        }

        /// <summary>
        /// Initializes a new Instance and sets all the required parameters.
        /// </summary>
        /// <param name="aServiceIdentifier">The service identifier the credentials belong to.</param>
        /// <param name="aUser">The user the cridentials belong to.</param>
        /// <param name="anOAuthToken">The OAuth token.</param>
        /// <param name="anOAuthTokenSecret">The OAuth token secret.</param>
        /// <param name="anExpiryUtc">The Utc time when the token will expire.</param>
        public Credentials(Guid aServiceIdentifier, String aUser, String anOAuthToken, String anOAuthTokenSecret, DateTime anExpiryUtc)
        {
            // No argument is validated; null user or token values are stored as given.
            this.ServiceIdentifier = aServiceIdentifier;
            this.User = aUser;
            this.OAuthToken = anOAuthToken;
            // The four-argument constructor passes String.Empty, so token-only credentials have an
            // empty secret rather than null. The parameterless constructor leaves it null.
            this.OAuthTokenSecret = anOAuthTokenSecret;
            // Expected to be UTC, but the Kind is neither checked nor converted.
            // CredentialStorageService compares this value directly with DateTime.UtcNow.
            this.UtcExpiry = anExpiryUtc;
        }

        /// <summary>
        /// Gets or sets the service identifier the credentails belong to.
        /// </summary>
        public Guid ServiceIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the user the credentails belong to.
        /// </summary>
        public String User {get;set;}

        /// <summary>
        /// Gets or sets the OAuth token.
        /// </summary>
        public String OAuthToken { get; set; }

        /// <summary>
        /// Gets or sets the OAuth token secret.
        /// </summary>
        public String OAuthTokenSecret { get; set; }

        /// <summary>
        /// Gets or sets the Utc time the token will expire.
        /// </summary>
        public DateTime UtcExpiry { get; set; }
    }
}
