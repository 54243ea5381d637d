namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System;

    /// <summary>
    /// Keeps the OAuth credentials of the services the user signed in to.
    /// </summary>
    public interface ICredentialStorageService
    {
        /// <summary>
        /// Loads the stored credentials, leaving out the expired ones.
        /// </summary>
        void Load();

        /// <summary>
        /// Stores the credentials.
        /// </summary>
        void Save();

        /// <summary>
        /// Removes the credentials of a user of a service.
        /// </summary>
        void Remove(Guid aService, string aUser);

        /// <summary>
        /// Adds credentials, replacing those of the same user and service.
        /// </summary>
        void AddCredentials(Credentials aCredentials);

        /// <summary>
        /// Gets the credentials of a user of a service, or null.
        /// </summary>
        Credentials GetCredentials(Guid aService, string aUser);
    }
}
