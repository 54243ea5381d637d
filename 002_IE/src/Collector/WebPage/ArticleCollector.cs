/*
 * Prepares a page for capture by injecting the script and stylesheet held in the Readability
 * resources into the live browser document. It then checks whether the script left an error
 * element. If it did, the user is warned, the inherited preparation puts the original page back,
 * and false is returned. Otherwise the DOM, as the script changed it, is serialised. Collection is
 * inherited from WebPageCollector.
 */
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;
using ZENMEREX.NCapture.IE.Extension.Properties;
using System;
using System.Windows.Forms;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    public class ArticleCollector : WebPageCollector
    {
        /// <summary>
        /// The visible identifier of this <see cref="IDataCollector"/>.
        /// </summary>
        public const string IDENTIFIER_ARTICLE = "C42FF1FD-8931-41C6-A484-936FF64F1A31";

        /// <summary>
        /// Id of the element whose presence after injection is taken to mean the injected script
        /// did not succeed.
        /// </summary>
        private const string ERROR_DIV_ID = "errorDiv";

        public override string Name
        {
            get
            {
                return Resources.Collector_Article;
            }
        }

        /// <summary>
        /// See <see cref="WebPageCollector.Description"/>.
        /// </summary>
        public override string Description
        {
            get
            {
                return Resources.Collector_ArticleAsPDF;
            }
        }

        /// <summary>
        /// See <see cref="WebPageCollector.DescriptionForProgressDialog"/>.
        /// </summary>
        public override string DescriptionForProgressDialog
        {
            get
            {
                return Resources.Collector_ArticleAsPDF;
            }
        }

        /// <summary>
        /// See <see cref="WebPageCollector.ImageUrl"/>.
        /// </summary>
        public override string ImageUrl
        {
            get
            {
                return @"..\Resources\pdf.png";
            }
        }

        /// <summary>
        /// See <see cref="WebPageCollector.Identifier"/>.
        /// </summary>
        public override string Identifier
        {
            get
            {
                return IDENTIFIER_ARTICLE;
            }
        }

        /// <summary>
        /// See <see cref="WebPageCollector.PreparePage"/>.
        /// </summary>
        public override bool PreparePage(BrowserContext aContext)
        {
            var document = aContext.BrowserInstance.Document as mshtml.IHTMLDocument2;

            // Because of short-circuit evaluation, the stylesheet is inserted only after the
            // script insertion succeeds. Either failure aborts preparation with an exception
            // rather than a false return.
            if (!document.InsertScript(Resources.ReadabilityJs) || !document.InsertStyle(Resources.ReadabilityCss))
            {
                throw new ApplicationException("Failed to extract important content");
            }
            var doc = aContext.BrowserInstance.Document as mshtml.IHTMLDocument3;
            // When the document does not expose IHTMLDocument3, the error check is skipped and
            // preparation carries on as a success.
            if (doc != null && doc.getElementById(ERROR_DIV_ID) != null)
            {
                MessageBox.Show(Resources.ArticleCollector_ReadabilityScriptError, Resources.ArticleCollector_ReadabilityScriptErrorTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                // The base preparation re-enables the page's own stylesheets, restores the body
                // from the original HTML and serialises the DOM, so the unmodified page is what
                // gets captured.
                base.PreparePage(aContext);
                return false;
            }

            // Serialising only after injection means the captured DOM carries the script's
            // changes.
            aContext.SerialiseDom();
            return true;
        }

        /// <summary>
        /// See <see cref="WebPageCollector.CanCollect"/>.
        /// </summary>
        public override bool CanCollect(BrowserContext aContext)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }
            
            return !(aContext.HtmlDocument == null);
        }
    }
}
