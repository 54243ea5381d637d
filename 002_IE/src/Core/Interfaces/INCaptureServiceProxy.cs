namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System;
    using ZENMEREX.NCapture.IE.Extension.Core.DTO;

    /// <summary>
    /// The NCapture service: product updates and the application keys of the web services.
    /// </summary>
    public interface INCaptureServiceProxy
    {
        /// <summary>
        /// Finds an update of the product, or null when the service can't be reached.
        /// </summary>
        UpdateResponse FindProductUpdate(string aProductId, string aVersion, string aLanguageId);

        /// <summary>
        /// Gets the application information (keys) of a web service, or null.
        /// </summary>
        ServiceApplicationInfo GetApplicationInfo(Guid aServiceId);
    }
}
