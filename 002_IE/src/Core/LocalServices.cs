/*
 * Keeps one shared set of service objects for the extension, created on the first read of
 * Instance. Reset builds one settings configuration and hands that same object to both the
 * credential and the settings storage services. It then creates the service proxy and the
 * encryption service. Each Overwrite method swaps in one replacement, which stays in place until
 * the next Reset.
 */
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    public class LocalServices
    {
        private static LocalServices myInstance;
        private ISettingsConfigurationService mySettingsConfigurationService;

        private LocalServices ()
        {
            this.Reset();
        }

        public static LocalServices Instance
        {
            get
            {
                // The instance is created on first read and reused afterwards, and Reset rebuilds
                // its services without replacing the instance.
                if (myInstance == null)
                {
                    myInstance = new LocalServices();
                }

                return myInstance;
            }
        }

        /// <summary>
        /// Calling Reset discards any service set earlier through an Overwrite method.
        /// </summary>
        public void Reset()
        {
            this.mySettingsConfigurationService = new SettingsConfigurationService();

            CredentialStorageService = new CredentialStorageService(mySettingsConfigurationService);
            SettingsStorageService = new SettingsStorageService(mySettingsConfigurationService);
            NCaptureServiceProxy = new NCaptureServiceProxy();
            EncryptionService = new EncryptionService();
        }

        public void OverwriteCredentialStorageService(ICredentialStorageService aCredentialService)
        {
            CredentialStorageService = aCredentialService;
        }

        public void OverwriteSettingsStorageService(ISettingsService aSettingsService)
        {
            SettingsStorageService = aSettingsService;
        }

        public void OverwriteNCaptureServiceProxy(INCaptureServiceProxy anNCaptureServiceProxy)
        {
            NCaptureServiceProxy = anNCaptureServiceProxy;
        }

        public void OverwriteEncryptionService(IEncryptionService anEncryptionService)
        {
            EncryptionService = anEncryptionService;
        }

        public ICredentialStorageService CredentialStorageService { get; private set; }

        public ISettingsService SettingsStorageService { get; private set; }

        public INCaptureServiceProxy NCaptureServiceProxy { get; private set; }

        public IEncryptionService EncryptionService { get; private set; }
    }
}
