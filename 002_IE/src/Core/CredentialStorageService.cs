namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

    /// <summary>
    /// Entity used to store previously signed on OAuth credentials so as to get the user signed in with as little visual interaction as possible.
    /// </summary>
    public class CredentialStorageService : ICredentialStorageService
    {
        private const string CREDENTIAL_FILE = "cd.dat";
        private ISettingsConfigurationService mySettingsConfigurationService;
        /// <summary>
        /// Keyed by GenerateKey, so at most one credential is held per service and case-insensitive
        /// user name.
        /// </summary>
        private Dictionary<string, Credentials> myCredentials;

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="aSettingsConfiguration">The <see cref="ISettingsConfigurationService"/>.</param>
        public CredentialStorageService(ISettingsConfigurationService aSettingsConfiguration)
        {
            this.mySettingsConfigurationService = aSettingsConfiguration;
            this.myCredentials = new Dictionary<string, Credentials>();
        }

        /// <summary>
        /// Loads the credentials from disk
        /// </summary>
        public void Load()
        {
            List<CredentialsDTO> credentialEntities = null;
            // Any failure opening or deserializing the file is swallowed and leaves
            // credentialEntities null.
            try
            {
                var serializer = new DataContractSerializer(typeof(List<CredentialsDTO>));
                using (Stream inStream = new FileStream(CredentialFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The as cast yields null when the stored root is not a List<CredentialsDTO>,
                    // which is treated like a failed read.
                    credentialEntities = serializer.ReadObject(inStream) as List<CredentialsDTO>;
                }
            }
            catch 
            {
            }

            var dtNow = DateTime.UtcNow;
            if (credentialEntities != null)
            {
                // The cache is cleared only after a successful read. A missing, unreadable or
                // mistyped file leaves the current in-memory credentials untouched.
                myCredentials.Clear();
                foreach (var credentialDTO in credentialEntities)
                {
                    // Entries whose expiry is at or before the current UTC time are dropped. For
                    // example, UtcExpiry equal to now gives CompareTo 0, so the entry is skipped.
                    // Dropped entries are also omitted from the file on the next Save.
                    if (dtNow.CompareTo(credentialDTO.UtcExpiry) < 0)
                    {
                        // Unprotecting and adding run outside the try, so an exception thrown here
                        // escapes Load. This is unlike a failure while reading the file.
                        var creds = credentialDTO.ToCredentials();
                        var key = GenerateKey(creds.ServiceIdentifier, creds.User);
                        // Add throws when two stored entries produce the same key, such as users
                        // whose names differ only in letter case.
                        myCredentials.Add(key, creds);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the credentials to disk
        /// </summary>
        public void Save()
        {
            var numberOfCreds = this.myCredentials.Count();
            
            // Tokens are protected while this list is built, before the file is opened. An
            // exception here escapes Save, while file errors below are swallowed.
            var toSerialize = new List<CredentialsDTO>(numberOfCreds);
            foreach(var aCred in myCredentials)
            {
                toSerialize.Add(new CredentialsDTO(aCred.Value));
            }

            try
            {
                var serializer = new DataContractSerializer(typeof(List<CredentialsDTO>));
                // FileMode.Create truncates any existing file. A write that fails part way leaves
                // a file the next Load cannot read, and Load then keeps whatever is in memory.
                using (Stream inStream = new FileStream(CredentialFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    serializer.WriteObject(inStream, toSerialize);
                }
            }
            catch 
            {
                //we can safey ignore his, it just means the user will need to auth on next save.        
            }
        }

        /// <summary>
        /// See <see cref="ICredentialStorageService"/> for more information.
        /// </summary>
        /// <param name="aService">The service identifier.</param>
        /// <param name="aUser">The user name.</param>
        public void Remove(Guid aService, string aUser)
        {
            // A missing key is a no-op. The change reaches disk only on the next Save.
            this.myCredentials.Remove(GenerateKey(aService, aUser));
        }

        /// <summary>
        /// See <see cref="ICredentialStorageService"/> for more information.
        /// </summary>
        public bool Exists(Guid aService, string aUser)
        {
            return this.myCredentials.ContainsKey(GenerateKey(aService, aUser));
        }

        /// <summary>
        /// See <see cref="ICredentialStorageService"/> for more information.
        /// </summary>
        /// <param name="aCredentials">The credentials to add.</param>
        public void AddCredentials( Credentials aCredentials )
        {
            if (aCredentials == null)
                throw new ArgumentNullException("aCredentials");
            var key = GenerateKey(aCredentials.ServiceIdentifier, aCredentials.User);
            // Removing first makes this a replace for an existing service and user pair, where a
            // bare Add would throw.
            this.myCredentials.Remove(key);
            this.myCredentials.Add(key, aCredentials);
        }

        /// <summary>
        /// See <see cref="ICredentialStorageService"/> for more information.
        /// </summary>
        public Credentials GetCredentials(Guid aService, string aUser)
        {
            var key = GenerateKey(aService, aUser);
            // Returns null when absent. Expiry is not rechecked here, so credentials added since
            // Load are returned even if expired.
            return this.myCredentials.ContainsKey( key ) ? this.myCredentials[key] : null;
        }

        /// <summary>
        /// Gets the credentials cache file
        /// </summary>
        private string CredentialFilePath
        {
            get
            {
                // Recomputed on every access, so a change to ApplicationSettingsPath redirects
                // later loads and saves.
                return Path.Combine(mySettingsConfigurationService.ApplicationSettingsPath, CREDENTIAL_FILE);
            }
        }

        /// <summary>
        /// Used internally to serialize to disk
        /// </summary>
        [Serializable]
        private struct CredentialsDTO
        {
            /// <summary>
            /// Required for serialization
            /// </summary>
            public string User;
            
            /// <summary>
            /// Required for serialization
            /// </summary>
            public Guid ServiceIdentifier;

            /// <summary>
            /// Required for serialization
            /// </summary>
            public byte[] ProtectedOAuthToken;
            
            /// <summary>
            /// Required for serialization
            /// </summary>
            public byte[] ProtectedOAuthTokenSecret;

            /// <summary>
            /// Required for serialization
            /// </summary>
            public DateTime UtcExpiry;

            /// <summary>
            /// Creates a serializable representation of an <see cref="Credentials"/>.
            /// </summary>
            /// <param name="aCredentialsToCopy">Credentials to copy data from.</param>
            public CredentialsDTO(Credentials aCredentialsToCopy)
            {
                this.User = aCredentialsToCopy.User;
                this.ServiceIdentifier = aCredentialsToCopy.ServiceIdentifier;
                // Only the protected bytes of the token and secret are written to the file, never
                // the plain strings.
                this.ProtectedOAuthToken = LocalServices.Instance.EncryptionService.UserProtectString(aCredentialsToCopy.OAuthToken);
                this.ProtectedOAuthTokenSecret = LocalServices.Instance.EncryptionService.UserProtectString(aCredentialsToCopy.OAuthTokenSecret);
                this.UtcExpiry = aCredentialsToCopy.UtcExpiry; 
            }

            /// <summary>
            /// Creates a <see cref="Credentials"/> form the serializable data.
            /// </summary>
            /// <returns>A <see cref="Credentials"/> instance populated with the saved data</returns>
            public Credentials ToCredentials()
            {
                var oAuthToken = LocalServices.Instance.EncryptionService.UserUnprotectString(this.ProtectedOAuthToken);
                var oAuthTokenSecrect = LocalServices.Instance.EncryptionService.UserUnprotectString(this.ProtectedOAuthTokenSecret);
                return new Credentials(this.ServiceIdentifier, this.User, oAuthToken, oAuthTokenSecrect, this.UtcExpiry);
            }
        }

        /// <summary>
        /// Gets a key for storage of the credentials based on the service and username
        /// </summary>
        /// <param name="aService">The service identifier.</param>
        /// <param name="aUser">The user name.</param>
        /// <returns>The lower case storage key.</returns>
        private static string GenerateKey(Guid aService, string aUser)
        {
            // For service 1b4e28ba-2fa1-11d2-883f-0016d3cca427 and user "Bob", the key is
            // "1b4e28ba-2fa1-11d2-883f-0016d3cca427@bob". A null user formats as empty, giving
            // "...a427@".
            return string.Format("{0}@{1}", aService, aUser).ToLowerInvariant();
        }
    }
}
