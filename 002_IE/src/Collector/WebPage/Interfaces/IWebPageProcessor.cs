using System;
using HtmlAgilityPack;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces
{
    /// <summary>
    /// A step of the web page capture: rewrites a part of the document and adds what it refers to into the package.
    /// </summary>
    public interface IWebPageProcessor
    {
        /// <summary>
        /// Returns nothing. A processor acts only through aDocument and aPackage.
        /// </summary>
        void Process(HtmlDocument aDocument, Uri aLocation, IWebDataPackage aPackage, IResourceProvider aResourceProvider, IProcessingCache aProcessingCache);
    }
}
