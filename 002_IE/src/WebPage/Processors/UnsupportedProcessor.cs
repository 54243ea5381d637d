using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using System;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles html elements a captured page can't hold: plug-in content and frames, whose content isn't in the document.
    /// </summary>
    public class UnsupportedProcessor : IWebPageProcessor
    {
        public void Process(HtmlDocument aDocument, Uri aLocation, IWebDataPackage aPackage, IResourceProvider aResourceProvider, IProcessingCache aProcessingCache)
        {
            if (aDocument == null)
            {
                throw new ArgumentNullException("aDocument");
            }

            var nodes = aDocument.DocumentNode.SelectNodes("//object | //embed | //applet | //iframe | //frame");

            if (nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                node.Remove();
            }
        }
    }
}
