namespace ZENMEREX.NCapture.IE.Extension.ExtensionMethods
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using mshtml;
    using ZENMEREX.NCapture.IE.Extension.Core.DOM;

    public static class HtmlDocumentExtensions
    {
        private static readonly Regex DOCTYPE_PATTERN = new Regex(@"<!DOCTYPE[^>]*>", RegexOptions.IgnoreCase);

        /// <summary>
        /// The document as the browser holds it now (scripts having run), under the doctype of its source.
        /// </summary>
        /// <param name="aDocument">The browser's document.</param>
        /// <param name="aRawDocument">The document's source; returned as it is when the document has no body.</param>
        public static string SerialiseDom(this IHTMLDocument2 aDocument, string aRawDocument)
        {
            var body = aDocument.body;
            var root = body != null ? body.parentElement : null;
            if (root == null)
            {
                return aRawDocument;
            }

            var doctype = DOCTYPE_PATTERN.Match(aRawDocument ?? string.Empty);

            return (doctype.Success ? doctype.Value : string.Empty) + "<html>" + root.innerHTML + "</html>";
        }

        /// <summary>
        /// The style sheets of the document that no link loaded (style elements and those added by scripts), with their rules as the browser holds them.
        /// </summary>
        public static IEnumerable<NcStylesheet> SerialiseCss(this IHTMLDocument2 aDocument)
        {
            var stylesheets = new List<NcStylesheet>();
            var collection = aDocument.styleSheets;
            if (collection == null)
            {
                return stylesheets;
            }

            for (int i = 0; i < collection.length; i++)
            {
                object index = i;
                var stylesheet = collection.item(ref index) as IHTMLStyleSheet;
                if (stylesheet != null && string.IsNullOrEmpty(stylesheet.href))
                {
                    stylesheets.Add(new NcStylesheet(stylesheet.cssText));
                }
            }

            return stylesheets;
        }

        /// <summary>
        /// Adds a script element holding the script to the document's body, which runs it.
        /// </summary>
        /// <returns>False when there is no script or the document refused it.</returns>
        public static bool InsertScript(this IHTMLDocument2 aDocument, string aScript)
        {
            if (string.IsNullOrEmpty(aScript) || aDocument.body == null)
            {
                return false;
            }

            try
            {
                var script = (IHTMLScriptElement)aDocument.createElement("script");
                script.text = aScript;
                ((IHTMLDOMNode)aDocument.body).appendChild((IHTMLDOMNode)script);
                return true;
            }
            catch (COMException)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a style sheet holding the rules to the document.
        /// </summary>
        /// <returns>False when there are no rules or the document refused them.</returns>
        public static bool InsertStyle(this IHTMLDocument2 aDocument, string aCss)
        {
            if (string.IsNullOrEmpty(aCss))
            {
                return false;
            }

            try
            {
                var stylesheet = aDocument.createStyleSheet(string.Empty, -1);
                stylesheet.cssText = aCss;
                return true;
            }
            catch (COMException)
            {
                return false;
            }
        }
    }
}
