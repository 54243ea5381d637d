/*
 * Holds a snapshot of one browser page for capture: its address, resource provider, browser object
 * and, after SerialiseDom, the serialised document, page size and document type. The constructor
 * only stores its arguments. When it is given a browser with an HTML document, it also copies that
 * page's markup as it stands at that moment.
 */
using System;
using ZENMEREX.NCapture.IE.Extension.Core.DOM;
using mshtml;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;
using SHDocVw;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    public class BrowserContext
    {
        public BrowserContext(
            Uri aLocation, 
            IResourceProvider aResourceProvider,
            InternetExplorer aBrowserInstance = null,
            NcHtmlDocument aHtmlDocument = null,
            string aType = null,
            int aPageWidth = -1,
            int aPageHeight = -1)
        {
            this.Location = aLocation;
            this.ResourceProvider = aResourceProvider;
            this.DocumentType = aType;
            this.HtmlDocument = aHtmlDocument;
            this.PageWidth = aPageWidth;
            this.PageHeight = aPageHeight;
            this.BrowserInstance = aBrowserInstance;

            if (aBrowserInstance != null)
            {
                var activeDocument = aBrowserInstance.Document as IHTMLDocument2;
                if (activeDocument != null)
                {
                    // body.parentElement reaches the root html element, so this markup covers both
                    // head and body at construction time.
                    this.OriginalHtmlContent = activeDocument.body.parentElement.innerHTML;
                }
            }
        }

        /// <summary>
        /// Needs BrowserInstance to be set. Width and height are reset to -1 first, so a page
        /// without an HTML document or body reports -1 instead of older values.
        /// </summary>
        public void SerialiseDom()
        {
            var activeDocument = this.BrowserInstance.Document as IHTMLDocument2;

            PageWidth = -1;
            PageHeight = -1;

            if (activeDocument != null)
            {
                var docBody = activeDocument.body as IHTMLElement2;
                if (docBody != null)
                {
                    this.PageWidth = docBody.scrollWidth;
                    this.PageHeight = docBody.scrollHeight;
                }

                var rawDocument = string.Empty;

                // When no content stream comes back, an empty string is passed to the DOM
                // serialiser.
                using (var stream = this.BrowserInstance.GetContentStream())
                {
                    if (stream != null)
                        rawDocument = stream.AsDefaultEncodingString();
                }

                HtmlDocument = 
                    new NcHtmlDocument(
                        activeDocument.SerialiseDom(rawDocument), 
                        activeDocument.title, 
                        activeDocument.SerialiseCss());
            }

            // DocumentType is refreshed from the browser even when no HTML document was found.
            DocumentType = this.BrowserInstance.Type;
        }

        public string OriginalHtmlContent { get; private set; }

        public NcHtmlDocument HtmlDocument { get; private set; }

        public Uri Location { get; private set; } 

        public string DocumentType { get; private set; } 

        public IResourceProvider ResourceProvider { get; private set; }

        public int PageWidth { get; private set; } 

        public int PageHeight { get; private set; }

        public InternetExplorer BrowserInstance { get; private set; }
    }
}
