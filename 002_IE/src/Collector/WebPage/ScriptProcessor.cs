using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using System;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles html scripts: the captured page is the document as it was rendered, so its scripts are removed.
    /// </summary>
    public class ScriptProcessor : IWebPageProcessor
    {
        private readonly string myXPath;

        /// <summary>
        /// By default every script element in the document is removed.
        /// </summary>
        public ScriptProcessor()
            : this("//script")
        {
        }

        /// <summary>
        /// Removes the elements the path selects instead.
        /// </summary>
        protected ScriptProcessor(string anXPath)
        {
            myXPath = anXPath;
        }

        public void Process(HtmlDocument aDocument, Uri aLocation, IWebDataPackage aPackage, IResourceProvider aResourceProvider, IProcessingCache aProcessingCache)
        {
            if (aDocument == null)
            {
                throw new ArgumentNullException("aDocument");
            }

            var nodes = aDocument.DocumentNode.SelectNodes(myXPath);

            // SelectNodes gives null, not an empty collection, when nothing matches.
            if (nodes == null)
            {
                return;
            }

            // Removal is safe while iterating, since the collection is separate from the node
            // tree.
            foreach (var node in nodes)
            {
                node.Remove();
            }
        }
    }
}
