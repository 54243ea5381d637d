/*
 * Gathers one capture into a package: a source name, nodes, a memo, a description, metadata and
 * typed resources. It then saves the capture as a web page, an online document, a video or a
 * dataset. A dataset can be written whole or in parts through the header, row and footer calls.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System.Collections.Generic;


    public interface IWebDataPackage
    {
        string OutputPath { get; }

        string SourceName { get; set; }

        IEnumerable<string> Nodes { get; set; }

        string Memo { get; set; }

        string Description { get; set; }

        IDictionary<string, string> Metadata { get; }

        IEnumerable<DataPackageResource> Resources { get; }

        bool IsEmpty { get; set; }

        /// <summary>
        /// aLocation is optional and defaults to null. The other overload takes text content
        /// instead of bytes and has no location.
        /// </summary>
        void AddResource(System.Uri anAbsoluteLocation, string aFriendlyName, byte[] aContent, WebResourceType aType, string aLocation = null);

        void AddResource(System.Uri anAbsoluteLocation, string aFriendlyName, string aContent, WebResourceType aType);

        void SaveWebPage(string aHtmlContent);

        void SaveOnlineDocument();

        void SaveVideo();

        void SaveDataset(WebDataSet aDataSet);

        void SaveDatasetHeader(IEnumerable<WebDataSetColumn> aColumnList);

        void SaveDatasetRows(WebDataSet aDataSet);

        void SaveDatasetFooter();
    }
}
