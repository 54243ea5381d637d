using System;
using System.Linq;
using HtmlAgilityPack;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Document
{
    /// <summary>
    /// Define data collector used for collection document such as PDF
    /// </summary>
    public class DocumentCollector : ZENMEREX.NCapture.IE.Extension.Core.Interfaces.IDataCollector
    {
        /// <summary>
        /// GUID for the DocumentCollector
        /// </summary>
        public const string IDENTIFIER_DOCUMENT = "123EBB34-0467-40DA-8D30-339BC72F9BBD";

        public string Name
        {
            get { return Properties.Resources.Collector_Document; }
        }

        public string Description
        {
            get { return Properties.Resources.Collector_DocumentDescription; }
        }

        public string DescriptionForProgressDialog
        {
            get { return Properties.Resources.Collector_DocumentDescription; }
        }

        public string ImageUrl
        {
            get { return @"..\Resources\pdf.png"; }
        }

        public string Identifier
        {
            get { return DocumentCollector.IDENTIFIER_DOCUMENT; }
        }

        /// <summary>
        /// Throws on a null context. Returns true only when the context is classified as a PDF.
        /// </summary>
        public bool CanCollect(ZENMEREX.NCapture.IE.Extension.Core.BrowserContext aContext)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }
            return GetResourceType(aContext) == ZENMEREX.NCapture.IE.Extension.Core.WebResourceType.PDF;
        }

        /// <summary>
        /// Collects the data from the browser context's document.
        /// </summary>
        /// <param name="aContext">The browser context.</param>
        /// <param name="aPackage">The package that the data will be collected into.</param>
        /// <param name="anAuthenticationProvider">The authentication provider if authentication is needed.</param>
        /// <param name="aNotificationToken">The notification token if cancellation is required.</param>
        /// <param name="anIncludeCoordinate">if set to <see langword="true" /> coordinates should be collected.</param>
        /// <param name="aRequiresRefresh">if set to <c>true</c> the browser will refresh when signing out.</param>
        public void CollectData(ZENMEREX.NCapture.IE.Extension.Core.BrowserContext aContext, ZENMEREX.NCapture.IE.Extension.Core.Interfaces.IWebDataPackage aPackage, ZENMEREX.NCapture.IE.Extension.Core.Interfaces.IAuthenticationProvider anAuthenticationProvider, ZENMEREX.NCapture.IE.Extension.Core.Interfaces.INotificationToken aNotificationToken, bool anIncludeCoordinate, out bool aRequiresRefresh)
        {
            // Collecting a document never asks the browser to refresh.
            aRequiresRefresh = false;

            // Collect resource
            ZENMEREX.NCapture.IE.Extension.Core.ResourceHelper.ProcessResourceAllowingDownload(aContext.Location, aPackage, aContext.ResourceProvider,
                aNotificationToken, GetResourceType(aContext));

            // If it isn't already set, set the URL in the metadata
            if (!aPackage.Metadata.ContainsKey("url") && aContext.Location != null)
            {
                // Set only when absent, so a URL already stored by ProcessResourceAllowingDownload
                // is kept.
                aPackage.Metadata["url"] = aContext.Location.AbsoluteUri;
            }

            // If it isn't already set, set the date accessed
            if (!aPackage.Metadata.ContainsKey("accessDate"))
            {
                // The "u" format gives UTC in the form "yyyy-MM-dd HH:mm:ssZ". An existing value
                // is kept.
                aPackage.Metadata["accessDate"] = DateTime.UtcNow.ToString("u");
            }

            // Saved only after both metadata entries are filled.
            aPackage.SaveOnlineDocument();
        }

        /// <summary>
        /// Classifies the current page as PDF or HtmlDocument. DocumentType must not be null,
        /// because IndexOf is called on it.
        /// </summary>
        private ZENMEREX.NCapture.IE.Extension.Core.WebResourceType GetResourceType(ZENMEREX.NCapture.IE.Extension.Core.BrowserContext aContext)
        {
            // "PDF" anywhere in DocumentType is enough on its own. "Reader" or "Adobe" count only
            // when no HTML document is loaded.
            if (aContext.DocumentType.IndexOf("PDF", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                (aContext.HtmlDocument == null && aContext.DocumentType.IndexOf("Reader", StringComparison.InvariantCultureIgnoreCase) >= 0) ||
                (aContext.HtmlDocument == null && aContext.DocumentType.IndexOf("Adobe", StringComparison.InvariantCultureIgnoreCase) >= 0))
            {
                return ZENMEREX.NCapture.IE.Extension.Core.WebResourceType.PDF;
            }
            // If we don't see a conclusive proof the resource is a PDF, let's look for other hints...
            if (aContext.HtmlDocument == null)
            {
                // With no HTML and no PDF hint there is nothing more to inspect.
                return ZENMEREX.NCapture.IE.Extension.Core.WebResourceType.HtmlDocument;
            }
            // Selects the direct children of body. The result is null when there are none.
            HtmlNodeCollection body = aContext.HtmlDocument.Document.DocumentNode.SelectNodes("//body/*");

            // If the body element is an <embed src="..." type="application/pdf"></embed>, this is a direct PDF document
            if (body != null && body.Count == 1 && string.Compare(body[0].Name, "embed", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The type attribute's existence is confirmed before the indexer reads its value.
                // Only an embed that is the single child of body counts.
                if (body[0].Attributes.ToList().Exists(attribute => attribute.Name.Equals("type", StringComparison.InvariantCultureIgnoreCase)) &&
                    string.Compare(body[0].Attributes["type"].Value, "application/pdf", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return ZENMEREX.NCapture.IE.Extension.Core.WebResourceType.PDF;
                }
            }
            // Otherwise it is a normal HTML document, PDF resource checker will find embedded PDF later if available.
            return ZENMEREX.NCapture.IE.Extension.Core.WebResourceType.HtmlDocument;
        }
    }
}
