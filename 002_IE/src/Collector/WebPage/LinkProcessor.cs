using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using System;
using System.Web;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles html links
    /// </summary>
    public class LinkProcessor : IWebPageProcessor
    {
        /// <summary>
        /// Only rewrites hrefs to absolute form. Nothing is added to the package, so aPackage and
        /// aResourceProvider are not checked.
        /// </summary>
        public void Process(HtmlDocument aDocument, Uri aLocation, IWebDataPackage aPackage, IResourceProvider aResourceProvider, IProcessingCache aProcessingCache)
        {
            if (aDocument == null)
            {
                throw new ArgumentNullException("aDocument");
            }
            if (aLocation == null)
            {
                throw new ArgumentNullException("aLocation");
            }

            var nodes = aDocument.DocumentNode.SelectNodes("//a[@href]");

            if (nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                var attribute = node.Attributes["href"];

                Uri uri = null;

                //To address an issue where href containing query string append to end of the URI; Uri.TryCreate will trim the query string.
                //So if href starts with "?", the href will be append with full URL of the page containing it.
                var decodeUri = HttpUtility.HtmlDecode(attribute.Value);
                var href = decodeUri.StartsWith("?") ? aLocation.GetLeftPart(UriPartial.Path) + decodeUri : decodeUri;    

                // Relative hrefs are resolved against the page, and malformed ones keep their
                // original value.
                if (!Uri.TryCreate(href, UriKind.Absolute, out uri))
                {
                    if (!Uri.IsWellFormedUriString(href, UriKind.RelativeOrAbsolute))
                    {
                        continue;
                    }

                    uri = new Uri(aLocation, href);
                }

                attribute.Value = uri.OriginalString;


            }
        }
    }
}
