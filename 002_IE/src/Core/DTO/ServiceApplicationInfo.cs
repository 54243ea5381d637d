namespace ZENMEREX.NCapture.IE.Extension.Core.DTO
{
    using System;

    /// <summary>
    /// Represents response message for NCapture service to get application information.
    /// </summary>
    public class ServiceApplicationInfo
    {
        /// <summary>
        /// The service name.
        /// </summary>
        public String ServiceName { get; set; }

        /// <summary>
        /// The login token.
        /// </summary>
        public String Token { get; set; }

        /// <summary>
        /// The login token secret.
        /// </summary>
        public String TokenSecret { get; set; }

        /// <summary>
        /// Expiry in UTC of the datetime
        /// </summary>
        public DateTime ExpiryUtc { get; set; }
    }
}
