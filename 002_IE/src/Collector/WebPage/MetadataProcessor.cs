/*
 * Copies a fixed set of HTML meta tags into the package metadata. A meta element counts only when
 * its name matches one of six known names, ignoring case, and that lowercased name is not yet a
 * key. Its content is preferred, with value as the fallback. The first occurrence of each name
 * wins. WebPageCollector later fills url, title and accessDate only when they are still absent.
 */
using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles html metadata tags
    /// </summary>
    public class MetadataProcessor : IWebPageProcessor
    {
        public void Process(HtmlDocument aDocument, Uri aLocation, IWebDataPackage aPackage, IResourceProvider aResourceProvider, IProcessingCache aProcessingCache)
        {
            if (aDocument == null)
            {
                throw new ArgumentNullException("aDocument");
            }
           
            var nodes = aDocument.DocumentNode.SelectNodes("//meta");

            if (nodes == null)
            {
                return;
            }

            // Matching is case-insensitive, but the stored key is the lowercased tag name, so
            // name="accessDate" is stored under "accessdate".
            var metaTags = new List<string> { @"url", @"accessDate", @"lastUpdateDate", @"title", @"keywords", @"description" };

            nodes.ToList().ForEach(node =>
            {
                // The ContainsKey test uses the same lowercased key that is added below, so a
                // repeated meta name is skipped rather than added twice.
                if (node.Attributes.ToList().Exists(attribute => String.Compare(attribute.Name, @"name", true) == 0) &&
                    !aPackage.Metadata.ContainsKey(node.Attributes[@"name"].Value.ToLower()))
                {
                    if (metaTags.Exists(metaTag => String.Compare(node.Attributes[@"name"].Value, metaTag, true) == 0))
                    {
                        if (node.Attributes.ToList().Exists(attribute => String.Compare(attribute.Name, @"content", true) == 0))
                        {
                            aPackage.Metadata.Add(node.Attributes[@"name"].Value.ToLower(), node.Attributes[@"content"].Value);
                            // This return leaves only the lambda for the current node, so the
                            // value fallback is skipped and iteration continues with the next meta
                            // element.
                            return;
                        }
                        if (node.Attributes.ToList().Exists(attribute => String.Compare(attribute.Name, @"value", true) == 0))
                        {
                            // Reached only when there is no content attribute. A tag with neither
                            // attribute adds nothing.
                            aPackage.Metadata.Add(node.Attributes[@"name"].Value.ToLower(), node.Attributes[@"value"].Value);
                        }
                    }
                }
            });
        }
    }
}
