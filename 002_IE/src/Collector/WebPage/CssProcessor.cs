using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles references to stylesheets and styles
    /// </summary>
    public class CssProcessor : IWebPageProcessor
    {
        /// <summary>
        /// Maximum depth of css imports to process.
        /// </summary>
        private const int LINKED_CSS_IMPORT_DEPTH = 2;

        /// <summary>
        /// Holds the current import depth.
        /// </summary>
        private int myCurrentImportDepth;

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

            // This needs to happen first as it removes stylesheet declarations that were processed by NC.
            UpdateDocumentWithDynamicCss(aDocument, aProcessingCache);

            // Covers linked resources, style elements (normally those just injected from the
            // cache) and inline style attributes. A node appears once even when it matches more
            // than one alternative.
            var nodes = aDocument.DocumentNode.SelectNodes("//link[@href] | //style | //*[@style]");

            if (nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                var originalUri = string.Empty;
                // Each top-level reference starts the import depth at zero, and ProcessCss raises
                // and lowers it around nested processing.
                myCurrentImportDepth = 0;
                if (String.Compare(node.Name, "link", true) == 0)
                {
                    var relAttribute = node.Attributes["rel"];
                    var typeAttribute = node.Attributes["type"];

                    // A link counts as CSS if rel is "stylesheet" or type is "text/css", compared
                    // case-insensitively.
                    var isCss = (relAttribute != null && String.Compare(relAttribute.Value, "stylesheet", true) == 0) ||
                                           (typeAttribute != null && String.Compare(typeAttribute.Value, "text/css", true) == 0);

                    var attribute = node.Attributes["href"];
                    originalUri = attribute.Value;
                    if (isCss)
                    {
                         if (node.Attributes.Contains("charset"))
                         {
                             // Only an existing charset attribute is changed and none is added.
                             // The value matches the charset given to the injected style elements.
                             node.Attributes["charset"].Value = "utf-16";
                         }
                         // Linked stylesheets may be downloaded. The href becomes the package file
                         // name, or the resolved URI if the stylesheet cannot be retrieved.
                         attribute.Value = ProcessCss(originalUri, aLocation, aPackage, aResourceProvider, aProcessingCache.NotificationToken, true);
                    }
                    else 
                    if (typeAttribute != null && typeAttribute.Value.StartsWith("image/", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Non-CSS links with an image type are mapped into the package without
                        // downloading.
                        attribute.Value = ResourceHelper.ProcessResourceWithoutDownload(originalUri, aLocation, aPackage, aResourceProvider, WebResourceType.Image);
                    }
                }
                else
                if (String.Compare(node.Name, "style", true) == 0)
                {
                    // Style element content is processed without a token, so the resources it
                    // references come from the cache only.
                    node.InnerHtml = ProcessStyle(aLocation, aPackage, aResourceProvider, node.InnerHtml);
                }
                else
                {
                    // Inline style attributes are allowed to download their images.
                    node.Attributes["style"].Value = ProcessStyle(aLocation, aPackage, aResourceProvider, node.Attributes["style"].Value, aProcessingCache.NotificationToken, true);
                }
            }
        }

        /// <summary>
        /// Update the html with the css rules from the given processing cache.
        /// </summary>
        /// <param name="aDocument">An HtmlDocument containing the CurrentPageHtml.</param>
        /// <param name="aProcessingCache">The processing cache to use when updating.</param>
        private void UpdateDocumentWithDynamicCss(HtmlDocument aDocument, IProcessingCache aProcessingCache)
        {
            var headNode = aDocument.DocumentNode.SelectSingleNode("//head");
            // Without a head element nothing is removed or added, so existing style elements are
            // then processed as they stand.
            if (headNode == null)
            {
                return;
            }

            // Every style element in the document is removed, not only those in head, and is
            // replaced by the cached stylesheet text below.
            var styleNodes = aDocument.DocumentNode.SelectNodes("//style");
            if (styleNodes != null)
            {
                foreach (var e in styleNodes)
                {
                    e.Remove();
                }
            }
           
            // Stylesheets are appended in the order the cache yields them, after any existing
            // children of head.
            foreach (var node in aProcessingCache.Stylesheets)
            {
                var styleNode = aDocument.CreateElement("style");
                styleNode.Attributes.Add("type", "text/css");
                styleNode.Attributes.Add("charset", "utf-16");

                styleNode.InnerHtml = node.CssText;

                headNode.AppendChild(styleNode);
            }            
        }

        /// <summary>
        /// Processes the css embeds the resources that are referenced in the css content but does not include the css into the data package.
        /// </summary>
        /// <param name="aLocation">The CSS file Uri.</param>
        /// <param name="aPackager">The DataPackage to write to.</param>
        /// <param name="aResourceProvider">The source for retrieving resources.</param>
        /// <param name="anInlineStyle">Inline style of element or style.</param>
        /// <param name="aNotificationToken">The notification listener.</param>
        /// <param name="anIsImageDownloadPermittedFlag">A flag specifying if images can be downloaded.</param>
        /// <returns>Updated style tag contents.</returns>
        private string ProcessStyle(Uri aLocation, IWebDataPackage aPackager, IResourceProvider aResourceProvider, string anInlineStyle, INotificationToken aNotificationToken = null, bool anIsImageDownloadPermittedFlag = false)
        {
            // Shared by all three passes, so a URI handled by an earlier pass is skipped,
            // case-insensitively, by the later ones.
            var processedUris = new List<string>();

            // matches url("") in CSS
            string searchString = @"(?<!@import\s*)url\(\s*["" | ']?(.*?)["" | ']?\s*\)";
            // Plain url() references are treated as binary images. The lookbehind leaves @import
            // url() to the next pass, so it is processed as CSS.
            anInlineStyle = EmbedLinkedResources(aLocation, aPackager, aResourceProvider, anInlineStyle, processedUris, searchString, true, aNotificationToken, anIsImageDownloadPermittedFlag);

            // matches @import url("") in CSS
            searchString = @"@import\s*url\(\s*["" | ']?(.*?)["" | ']?\s*\)";
            anInlineStyle = EmbedLinkedResources(aLocation, aPackager, aResourceProvider, anInlineStyle, processedUris, searchString, false, aNotificationToken, anIsImageDownloadPermittedFlag);
            
            // matches @import "" in CSS.
            searchString = @"@import\s*[""'](.*?)[""']";
            anInlineStyle = EmbedLinkedResources(aLocation, aPackager, aResourceProvider, anInlineStyle, processedUris, searchString, false, aNotificationToken, anIsImageDownloadPermittedFlag);

            return anInlineStyle;
        }

        /// <summary>
        /// Embeds the css linked resources into the style.
        /// </summary>
        /// <param name="aLocation">The Css file Uri.</param>
        /// <param name="aPackager">The DataPackage to use to save the resources.</param>
        /// <param name="aResourceProvider">The source for retrieving resources.</param>
        /// <param name="anInlineStyle">The inline style of the element or style.</param>
        /// <param name="aProcessedUris">The uris already processed.</param>
        /// <param name="aSearchString">The search pattern to use to find the links.</param>
        /// <param name="anIsBinary">Flag to indicate if the linked resources is binary or not.</param>
        /// <param name="aNotificationToken">The notification listener.</param>
        /// <param name="anIsImageDownloadPermittedFlag">A flag specifying if images are permitted to be downloaded.</param>
        /// <returns>Updated inline style.</returns>
        private string EmbedLinkedResources(Uri aLocation, IWebDataPackage aPackager, IResourceProvider aResourceProvider, string anInlineStyle, List<string> aProcessedUris, string aSearchString, bool anIsBinary, INotificationToken aNotificationToken = null, bool anIsImageDownloadPermittedFlag = false)
        {
            // Matches are taken from the text before any replacement, and each replacement
            // rewrites every occurrence of the matched text at once.
            var matches = Regex.Matches(anInlineStyle, aSearchString);

            // Downloading needs both a notification token and the permission flag. Otherwise only
            // cached copies are used.
            var isDownloadAllowed = aNotificationToken != null && anIsImageDownloadPermittedFlag;
            foreach (Match m in matches)
            {
                var rawUri = m.Groups[1].Value;

                // Empty references, "//:", fragment-only references and data: URIs are left
                // untouched, as is any URI already in aProcessedUris.
                if (!string.IsNullOrEmpty(rawUri) && String.Compare(rawUri, @"//:") != 0 && !rawUri.StartsWith("#", StringComparison.InvariantCultureIgnoreCase) && !rawUri.StartsWith("data:", StringComparison.InvariantCultureIgnoreCase) && !aProcessedUris.Exists(s => String.Compare(rawUri, s, true) == 0))
                {
                    string newUri = string.Empty;

                    if (anIsBinary)
                    {
                        if (isDownloadAllowed)
                        {
                            newUri = ResourceHelper.ProcessResourceAllowingDownload(rawUri, aLocation, aPackager, aResourceProvider, aNotificationToken, WebResourceType.Image);
                        }
                        else
                        {
                            newUri = ResourceHelper.ProcessResourceWithoutDownload(rawUri, aLocation, aPackager, aResourceProvider, WebResourceType.Image);
                        }
                    }
                    else
                    {
                        // Imported stylesheets are passed no token, so they are read from the
                        // resource cache only.
                        newUri = ProcessCss(rawUri, aLocation, aPackager, aResourceProvider);
                    }

                    // We do not want to save the css contents, therefore we only want to replace the URI
                    anInlineStyle = anInlineStyle.Replace(m.Value, m.Value.Replace(rawUri, newUri));

                    aProcessedUris.Add(rawUri);
                }
            }

            return anInlineStyle;
        }

        /// <summary>
        /// Stores the Css and all resources it references into the package.
        /// </summary>
        /// <param name="aRawUri">The raw uri.</param>
        /// <param name="aLocation">The CSS file Uri.</param>
        /// <param name="aPackager">The DataPackage to write to.</param>
        /// <param name="aResourceProvider">The source for retrieving resources.</param>
        /// <param name="aNotificationToken">The notification listener.</param>
        /// <param name="anIsDownloadAllowedFlag">A flag specifying if downloading of resources is allowed.</param>
        /// <returns>The new uri.</returns>
        private string ProcessCss(string aRawUri, Uri aLocation, IWebDataPackage aPackager, IResourceProvider aResourceProvider, INotificationToken aNotificationToken = null, bool anIsDownloadAllowedFlag = false)
        {
            Uri absoluteUri = null;
            absoluteUri = aLocation.GetAbsoluteUri(aRawUri);
            
            var newUri = string.Empty;

            var isDownloadAllowed = aNotificationToken != null && anIsDownloadAllowedFlag;

            // A stylesheet already in the package, matched case-insensitively by absolute URI, is
            // reused by its friendly name and not stored again.
            var existingResource = aPackager.Resources.FirstOrDefault(r => String.Compare(r.Uri.AbsoluteUri, absoluteUri.AbsoluteUri, true) == 0);
            if (existingResource != null)
            {
                return existingResource.FriendlyName;
            }

            Stream cssStream = null;
            if (isDownloadAllowed)
            {
                cssStream = aResourceProvider.RetrieveResourceAsStream(absoluteUri, aNotificationToken);
            }
            else
            {
                cssStream = aResourceProvider.RetrieveFromCacheAsStream(absoluteUri);
            }

            if (cssStream != null)
            {
                // A fresh GUID name keeps every stored stylesheet distinct in the package.
                var fileName = $"{Guid.NewGuid()}{".zenmerex.css"}";

                using (var sr = new StreamReader(cssStream))
                {
                    var style = sr.ReadToEnd();
                    var endIndex = absoluteUri.AbsoluteUri.EndsWith("/") ? absoluteUri.AbsoluteUri.LastIndexOf('/', absoluteUri.AbsoluteUri.Length - 2) : absoluteUri.AbsoluteUri.LastIndexOf('/');
                    var baseUri = new Uri(absoluteUri.AbsoluteUri.Remove(endIndex + 1));

                    // The depth counter bounds recursion through imports, including cycles,
                    // because a stylesheet is added to the package only after its own imports are
                    // processed. With a limit of 2, a linked sheet (depth 0) and its direct
                    // imports (depth 1) have their references rewritten. An import two levels down
                    // is stored with its text unchanged.
                    if (myCurrentImportDepth < LINKED_CSS_IMPORT_DEPTH)
                    {
                        myCurrentImportDepth++;
                        // Nested processing is given no token, so images and imports inside a
                        // fetched stylesheet come from the cache only.
                        style = ProcessStyle(baseUri, aPackager, aResourceProvider, style);
                        // Restores the depth so that sibling imports are processed at the same
                        // level.
                        myCurrentImportDepth--;
                    }

                    aPackager.AddResource(absoluteUri, fileName, style, WebResourceType.Css);
                }
                 
                cssStream.Close();
                newUri = fileName;
            }
            else
            {
                // When no stream is available, the reference points at the resolved location
                // rather than a package file.
                newUri = absoluteUri.OriginalString;
            }

            return newUri;
        }
    }
}
