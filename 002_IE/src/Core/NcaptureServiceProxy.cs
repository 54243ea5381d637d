using System.Xml.Serialization;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using Hammock;
    using Hammock.Authentication.OAuth;
    using ZENMEREX.NCapture.IE.Extension.Core.DTO;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using Newtonsoft.Json;

    /// <summary>
    /// Proxy class for ncaptureservice related operations.
    /// </summary>
    public class NCaptureServiceProxy : INCaptureServiceProxy, IRestClientFactory
    {
        private const string SIGNATURE_HEADER = "NCapture-S";
        private const string CLIENT_IDENTIFIER_HEADER = "NCapture-ClientId";

        /// <summary>
        /// Either this instance or an injected factory; every client used here comes from it.
        /// </summary>
        private readonly IRestClientFactory myClientFactory;
        private readonly RandomNumberGenerator myRandomNumberGenerator = RandomNumberGenerator.Create();
        private readonly byte[] SIGNATURE_ENCRYPTION_KEY = new byte[]
                                                               {
                                                                   0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                                                   0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                                                   0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                                                   0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                                                               };

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        public NCaptureServiceProxy()
        {
            // Without an injected factory, this instance creates the clients itself.
            myClientFactory = this;
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="aClientFactory">The <see cref="IRestClientFactory"/> used to create the clients.</param>
        public NCaptureServiceProxy(IRestClientFactory aClientFactory)
        {
            myClientFactory = aClientFactory;
        }
        
		/// <summary>
		/// See <see cref="INCaptureServiceProxy"/>
		/// </summary>
        public UpdateResponse FindProductUpdate(string aProductId, string aVersion, string aLanguageId)
        {
            var restClient = myClientFactory.CreateClient();
            // Stays null for any status other than OK, which callers read as the service being
            // unreachable.
            UpdateResponse toReturn = null;
            
            restClient.Authority = this.GetServiceURL();

            var request = new RestRequest() { Path = String.Format("/findproductupdate/{0}/{1}/{2}", aProductId, aVersion, aLanguageId) };

            var userAgent = new StringBuilder(1024);
            int length = 0;
            // Fills at most the 1024 char buffer with the browser session's User-Agent, so the
            // service sees the same agent as the browser.
            NativeMethods.UrlMon.UrlMkGetSessionOption(NativeMethods.UrlMon.URLMON_OPTION_USERAGENT, userAgent, userAgent.Capacity, ref length, 0); // Get session User-Agent
            restClient.UserAgent = userAgent.ToString(); // Use the same User-Agent retrieved from UrlMkGetSessionOption
            // Caps the update check at 20 seconds; GetApplicationInfo sets no timeout and keeps
            // the client's default.
            restClient.Timeout = TimeSpan.FromSeconds(20);
            
            var response = restClient.Request(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                if (!String.IsNullOrEmpty(response.Content))
                {
                    toReturn = JsonConvert.DeserializeObject(response.Content, typeof (UpdateResponse)) as UpdateResponse;
                }
                else
                {
                    // An OK with an empty body still yields an object, so "reached, nothing to
                    // report" differs from null.
                    toReturn = new UpdateResponse();
                }
            }
            return toReturn;
        }

        private string GetServiceURL()
        {
			// When set, the environment variable overrides the default service address for both
			// requests.
			return Environment.GetEnvironmentVariable("NCAPTURE_SERVICE_URL") ?? "https://capture-service.example/";
		}
				
        /// <summary>
        /// See <see cref="INCaptureServiceProxy"/> for more information.
        /// </summary>
        public ServiceApplicationInfo GetApplicationInfo(Guid aServiceId)
        {
            string encryptionToken = String.Empty;
            ServiceApplicationInfo toReturn = null;
            var restClient = myClientFactory.CreateClient();
            restClient.Authority = this.GetServiceURL();

            var request = new RestRequest() {Path = String.Format("/applicationinfo/{0}", aServiceId.ToString())};

            // Set before signing, since MakeSignedRequest sends the request.
            restClient.AddHeader(CLIENT_IDENTIFIER_HEADER, LocalServices.Instance.SettingsStorageService.ClientIdentifer.ToString());
            // anEncryptionToken is the one built into the signature sent with this request; it is
            // the password for the returned keys.
            var response = MakeSignedRequest(restClient, request, out encryptionToken);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                if (!string.IsNullOrEmpty(response.Content))
                {
                    toReturn = JsonConvert.DeserializeObject(response.Content, typeof (ServiceApplicationInfo)) as ServiceApplicationInfo;

                    if (toReturn != null)
                    {
                        // Both values are decrypted with this request's token, so the signing and
                        // the decrypting must stay in the same call.
                        toReturn.Token = LocalServices.Instance.EncryptionService.Decrypt(toReturn.Token, encryptionToken);
                        toReturn.TokenSecret = LocalServices.Instance.EncryptionService.Decrypt(toReturn.TokenSecret, encryptionToken);
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Create an instance of <see cref="RestClient"/>.
        /// </summary>
        /// <returns>Returns a new instance of a <see cref="RestClient"/>.</returns>
        public RestClient CreateClient()
        {
            return new RestClient();
        }

        /// <summary>
        /// Returns a response from NCaptureService with a secured signature header for NCapture IE plugin verification.
        /// </summary>
        /// <param name="aRestClient">REST client to make request.</param>
        /// <param name="aRestRequest">REST request.</param>
        /// <param name="anEncryptionToken">the encryption token used to encrypt the signature</param>
        /// <returns>The response from the NCaptureService</returns>
        private RestResponse MakeSignedRequest(RestClient aRestClient, RestRequest aRestRequest, out string anEncryptionToken)
        {
            var userAgent = new StringBuilder(1024);
            int length = 0;
            NativeMethods.UrlMon.UrlMkGetSessionOption(NativeMethods.UrlMon.URLMON_OPTION_USERAGENT, userAgent, userAgent.Capacity, ref length, 0); // Get session User-Agent
            aRestClient.UserAgent = userAgent.ToString(); // Use the same User-Agent retrieved from UrlMkGetSessionOption
            // The header must be added before Request is called; building it also sets the token
            // returned to the caller.
            aRestClient.AddHeader(SIGNATURE_HEADER, this.GenerateSignature(out anEncryptionToken));
            return aRestClient.Request(aRestRequest);
        }

        /// <summary>
        /// Generates a signature using standard framework encryption
        /// </summary>
        /// <param name="anEncryptionToken">Hash, returned with salt</param>
        /// <returns>encoded string</returns>
        private string GenerateSignature(out string anEncryptionToken)
        {
            var randomBytes = new byte[4];
            myRandomNumberGenerator.GetBytes(randomBytes);
            // Masking with int.MaxValue clears the sign bit, giving 0 to 2147483647.
            int randomValue = BitConverter.ToInt32(randomBytes, 0) & int.MaxValue;
            //version number + token + random salt
            anEncryptionToken = unchecked(197 + randomValue).ToString();
            // E.g. token "1197" gives "01971197452".
            string toGenerate = ("0197" + anEncryptionToken + "452");
            return LocalServices.Instance.EncryptionService.Encrypt(toGenerate, SIGNATURE_ENCRYPTION_KEY);
        }
     }
}
