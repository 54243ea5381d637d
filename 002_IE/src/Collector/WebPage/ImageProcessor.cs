/*
 * Rewrites the src of every img and input element that has one. Each value goes through
 * ResourceHelper with downloading allowed, so the image is stored in the package and the attribute
 * takes the reference the helper returns. Inline data URIs are left untouched. It is one step of
 * the web page processing pipeline and works on the shared HtmlAgilityPack document in place.
 */
using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using System;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles html images
    /// </summary>
    public class ImageProcessor : IWebPageProcessor
    {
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
            if (aPackage == null)
            {
                throw new ArgumentNullException("aPackage");
            }
            if (aResourceProvider == null)
            {
                throw new ArgumentNullException("aResourceProvider");
            }

            // The XPath only selects elements that carry src, so the attribute read below is never
            // null.
            var nodes = aDocument.DocumentNode.SelectNodes("//img[@src] | //input[@src]");

            if (nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                var attribute = node.Attributes["src"];

                // The check is case-sensitive, so "DATA:image/png…" is not skipped and goes on to
                // the helper.
                if (attribute.Value.StartsWith("data:"))
                {
                    continue;
                }

                // The shared notification token from the processing cache lets the helper report
                // problems met while downloading.
                attribute.Value = ResourceHelper.ProcessResourceAllowingDownload(attribute.Value, aLocation, aPackage, aResourceProvider, aProcessingCache.NotificationToken, WebResourceType.Image);
            }
        }
    }
}
