/*
 * Collects a whole web page into a data package. PreparePage restores the live browser page from
 * the original HTML, re-enables its stylesheets and serialises the DOM. CollectData takes the
 * parsed HtmlAgilityPack document, removes base elements, declares utf-16 as the charset and
 * reparses. It then runs each processor of the pipeline in order on the same document, package and
 * ProcessingCache. Afterwards it fills in missing default metadata and saves the resulting HTML.
 * Subclasses override the descriptive properties and PreparePage.
 */
using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;
using ZENMEREX.NCapture.IE.Extension.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Implements <see cref="IDataCollector"/> to collect
    /// webpages.
    /// </summary>
    
    public class WebPageCollector : IDataCollector
    {
        /// <summary>
        /// The visible identifier of this <see cref="IDataCollector"/>.
        /// </summary>
        public const string IDENTIFIER_WEB_PAGE = "E8A998C7-3784-4407-963F-83F7A3E13D25";

        /// <summary>
        /// Holds the WebPage processing sequence.
        /// </summary>
        private readonly IEnumerable<IWebPageProcessor> myProcessingPipeline;

        /// <summary>
        /// Holds the default processing pipleline.
        /// </summary>
        private readonly IEnumerable<IWebPageProcessor> DEFAULT_PROCESSING_PIPLINE = new List<IWebPageProcessor>
        {
            new ImageProcessor(),
            new LinkProcessor(),
            new CssProcessor(),
            new ScriptProcessor(),
            new MetadataProcessor(),
            new UnsupportedProcessor()
        };

        /// <summary>
        /// Instantiates a WebPageCollector object.
        /// </summary>
        /// <param name="aProcessingPipeline">A WebPage processing pipeline.</param>
        public WebPageCollector(IEnumerable<IWebPageProcessor> aProcessingPipeline)
        {
            // The pipeline is kept as given, and its enumeration order is the processing order.
            myProcessingPipeline = aProcessingPipeline;
        }

        public WebPageCollector()
        {
            // Default order: images, links, CSS, scripts, metadata, unsupported content.
            myProcessingPipeline = DEFAULT_PROCESSING_PIPLINE;
        }

        /// <summary>
        /// See <see cref="IDataCollector.Name"/>.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return Resources.Collector_WebPage;
            }
        }

        /// <summary>
        /// See <see cref="IDataCollector.Description"/>.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return Resources.Collector_WebPagesAsPDF;
            }
        }

        /// <summary>
        /// See <see cref="IDataCollector.DescriptionForProgressDialog"/>.
        /// </summary>
        public virtual string DescriptionForProgressDialog
        {
            get
            {
                return Resources.Collector_WebPagesAsPDF;
            }
        }

        /// <summary>
        /// See <see cref="IDataCollector.ImageUrl"/>.
        /// </summary>
        public virtual string ImageUrl
        {
            get
            {
                return @"..\Resources\pdf.png";
            }
        }

        /// <summary>
        /// See <see cref="IDataCollector.Identifier"/>.
        /// </summary>
        public virtual string Identifier
        {
            get
            {
                return IDENTIFIER_WEB_PAGE;
            }
        }

        /// <summary>
        /// Puts the page the browser loaded back (its stylesheets and body) and serialises its DOM for the capture.
        /// </summary>
        public virtual bool PreparePage(BrowserContext aContext)
        {
            var document = aContext.BrowserInstance.Document as mshtml.IHTMLDocument2;

            if (document != null)
            {
                var htmlDocument = new HtmlAgilityPack.HtmlDocument();
                htmlDocument.LoadHtml(aContext.OriginalHtmlContent);

                // Re-enables each stylesheet whose href is set and does not contain "readability".
                // Inline stylesheets, whose href is null, are not touched.
                document.parentWindow.execScript("for (var k=0;k < document.styleSheets.length; k+=1) {if (document.styleSheets[k].href !== null && document.styleSheets[k].href.lastIndexOf('readability') === -1) {document.styleSheets[k].disabled = false;}}", "JScript");
                // Replaces the live body with the body markup from the original HTML, undoing
                // changes made to the live DOM after the page was loaded.
                document.body.innerHTML = htmlDocument.DocumentNode.SelectSingleNode("//body").InnerHtml;
            }

            // Runs even when the document is not an IHTMLDocument2, in which case no restoring
            // took place.
            aContext.SerialiseDom();

            return true;
        }

        /// <summary>
        /// See <see cref="IDataCollector.CanCollect"/>.
        /// </summary>
        public virtual bool CanCollect(BrowserContext aContext)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }
          
            return !(aContext.HtmlDocument == null);
        }

        /// <summary>
        /// See <see cref="IDataCollector.CollectData"/>.
        /// </summary>
        public virtual void CollectData(BrowserContext aContext, IWebDataPackage aPackage, IAuthenticationProvider anAuthenticationProvider, INotificationToken aNotificationToken,
                                        bool anIncludeCoordinate, out bool aRefreshRequired)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }

            if (aPackage == null)
            {
                throw new ArgumentNullException("aPackage");
            }

            // The out parameter must be assigned before returning, and this collector never asks
            // for a refresh.
            aRefreshRequired = false;

            // Every step below and every processor mutate this one document in place.
            var doc = aContext.HtmlDocument.Document;

            //remove the <base href="...">
            var baseNodes = doc.DocumentNode.SelectNodes("//base");
            // Removing base elements stops them from redirecting the saved page's relative
            // references. LinkProcessor and the resource helpers are given aContext.Location to
            // resolve against.
            if (baseNodes != null)
            {
                foreach (HtmlNode e in baseNodes)
                {
                    e.Remove();
                }
            }

            // translate upper-cases the http-equiv value so the test ignores case. For example,
            // http-equiv="Content-Type" matches "CONTENT-TYPE".
            var contentTypeMetaTag = doc.DocumentNode.SelectNodes("//meta[contains(translate(@http-equiv, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ'), 'CONTENT-TYPE')]");
            if (contentTypeMetaTag != null)
            {
                // Only the first matching tag is rewritten. The declared charset becomes utf-16,
                // matching the utf-16 charset CssProcessor sets on the style elements and
                // stylesheet links it writes.
                contentTypeMetaTag.FirstOrDefault().Attributes["content"].Value = "text/html; charset=utf-16";
            }

            var charsetMetaTag = doc.DocumentNode.SelectNodes("//meta[@charset]");
            if (charsetMetaTag != null)
            {
                // As above, only the first meta element with a charset attribute is changed.
                charsetMetaTag.FirstOrDefault().Attributes["charset"].Value = "utf-16";
            }
          
            // There is a known bug with HtmlAgilityPack where comments nested inside a conditional comment with no space between it and the start/comment need aditional space to be added or
            // they get ignored and not processed by the MetadataProcessor
            doc.LoadHtml(doc.DocumentNode.InnerHtml.Replace("<!-->", "<!-- -->"));
             
            // One cache instance is shared by every processor, carrying the notification token and
            // the page's stylesheets.
            var cache = new ProcessingCache(aNotificationToken, aContext.HtmlDocument.Stylesheets); 
            foreach (var processor in myProcessingPipeline)
            {
                // Each processor receives the same document and package, so later processors see
                // earlier rewrites. For instance, CssProcessor runs after LinkProcessor has
                // already rewritten anchors.
                processor.Process(doc, aContext.Location, aPackage, aContext.ResourceProvider, cache);
            }

            // Both dimensions must be positive. For example, width 1024 with height 0 leaves both
            // keys unset. Invariant culture keeps the digits free of locale formatting.
            if (aContext.PageWidth > 0 && aContext.PageHeight > 0)
            {
                aPackage.Metadata["width"] = aContext.PageWidth.ToString(CultureInfo.InvariantCulture);
                aPackage.Metadata["height"] = aContext.PageHeight.ToString(CultureInfo.InvariantCulture);
            }

            // This is a fallback only, so a url taken from a meta tag by MetadataProcessor is
            // kept.
            if (!aPackage.Metadata.ContainsKey("url") && aContext.Location != null)
            {
                aPackage.Metadata["url"] = aContext.Location.AbsoluteUri;
            }

            // An empty or null document title is not stored.
            if (!aPackage.Metadata.ContainsKey("title") && !String.IsNullOrEmpty(aContext.HtmlDocument.Title))
            {
                aPackage.Metadata["title"] = aContext.HtmlDocument.Title;
            }

            if (!aPackage.Metadata.ContainsKey("accessDate"))
            {
                // The "u" format writes the current UTC time in the universal sortable pattern
                // yyyy-MM-dd HH:mm:ssZ.
                aPackage.Metadata["accessDate"] = DateTime.UtcNow.ToString("u");
            }

            // Saves the whole document's outer HTML as it stands after every processor and
            // metadata step.
            aPackage.SaveWebPage(doc.DocumentNode.OuterHtml);
        }
    }
}
