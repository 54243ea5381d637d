namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Xml;

    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

    /// <summary>
    /// The NCapture package (.nvcx): a zip holding manifest.xml (source name, description, memo, nodes,
    /// metadata, kind and the list of files) beside the captured page, document, resources or dataset,
    /// all at its root, where the page's rewritten links name the resources.
    /// </summary>
    public class WebDataPackage : IWebDataPackage
    {
        #region constants

        public const string KIND_WEB_PAGE = "WebPage";

        public const string KIND_DOCUMENT = "Document";

        public const string KIND_VIDEO = "Video";

        public const string KIND_DATASET = "Dataset";

        private const string MANIFEST_ENTRY = "manifest.xml";

        private const string PAGE_ENTRY = "page.html";

        private const string DATASET_ENTRY = "dataset.xml";

        #endregion constants

        #region fields

        private readonly List<DataPackageResource> myResources = new List<DataPackageResource>();

        private readonly Dictionary<string, string> myMetadata = new Dictionary<string, string>();

        private IEnumerable<string> myNodes = new string[0];

        private XmlWriter myDatasetWriter;

        private List<WebDataSetColumn> myDatasetColumns;

        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the WebDataPackage class.
        /// </summary>
        /// <param name="anOutputPath">The .nvcx file the package is written to.</param>
        public WebDataPackage(string anOutputPath)
        {
            OutputPath = anOutputPath;
        }

        #endregion constructors

        #region properties

        public string OutputPath { get; private set; }

        public string SourceName { get; set; }

        public IEnumerable<string> Nodes
        {
            get { return myNodes; }
            // A null value becomes an empty list, so the manifest loop never meets null.
            set { myNodes = value ?? new string[0]; }
        }

        public string Memo { get; set; }

        public string Description { get; set; }

        public IDictionary<string, string> Metadata
        {
            get { return myMetadata; }
        }

        public IEnumerable<DataPackageResource> Resources
        {
            get { return myResources; }
        }

        public bool IsEmpty { get; set; }

        /// <summary>
        /// Gets what the package holds (see the KIND_ constants), or null until it is written.
        /// </summary>
        public string Kind { get; private set; }

        private string DatasetPath
        {
            // Dataset rows are written to this file beside the package and zipped only at the
            // footer, so they are not held in memory.
            get { return OutputPath + ".dataset"; }
        }

        #endregion properties

        #region public methods

        public void AddResource(Uri anAbsoluteLocation, string aFriendlyName, byte[] aContent, WebResourceType aType, string aLocation = null)
        {
            myResources.Add(new DataPackageResource(anAbsoluteLocation, aFriendlyName, aContent, aType, aLocation));
        }

        public void AddResource(Uri anAbsoluteLocation, string aFriendlyName, string aContent, WebResourceType aType)
        {
            // Null text is stored as an empty entry.
            AddResource(anAbsoluteLocation, aFriendlyName, Encoding.UTF8.GetBytes(aContent ?? string.Empty), aType);
        }

        public void SaveWebPage(string aHtmlContent)
        {
            // Encoding.Unicode.GetBytes emits no byte order mark, so the preamble is prepended to
            // mark page.html as UTF-16 little-endian.
            Write(KIND_WEB_PAGE, archive => AddEntry(archive, PAGE_ENTRY, Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(aHtmlContent)).ToArray()));
        }

        public void SaveOnlineDocument()
        {
            Write(KIND_DOCUMENT, null);
        }

        public void SaveVideo()
        {
            Write(KIND_VIDEO, null);
        }

        /// <summary>
        /// The order is header, then rows, then footer. Rows may also be appended in several
        /// SaveDatasetRows calls between header and footer, but not before the header.
        /// </summary>
        public void SaveDataset(WebDataSet aDataSet)
        {
            SaveDatasetHeader(aDataSet.Columns);
            SaveDatasetRows(aDataSet);
            SaveDatasetFooter();
        }

        public void SaveDatasetHeader(IEnumerable<WebDataSetColumn> aColumnList)
        {
            myDatasetColumns = aColumnList.ToList();
            myDatasetWriter = XmlWriter.Create(DatasetPath, new XmlWriterSettings { Indent = true });
            myDatasetWriter.WriteStartElement("dataset");
            myDatasetWriter.WriteStartElement("columns");
            foreach (WebDataSetColumn column in myDatasetColumns)
            {
                myDatasetWriter.WriteStartElement("column");
                myDatasetWriter.WriteAttributeString("name", column.Name);
                myDatasetWriter.WriteAttributeString("identifier", column.Identifier);
                myDatasetWriter.WriteAttributeString("analysisType", column.AnalysisType.ToString());
                myDatasetWriter.WriteAttributeString("dataType", column.DataType.ToString());
                myDatasetWriter.WriteEndElement();
            }

            myDatasetWriter.WriteEndElement();
            myDatasetWriter.WriteStartElement("rows");
        }

        public void SaveDatasetRows(WebDataSet aDataSet)
        {
            foreach (WebDataSetRow row in aDataSet.Rows)
            {
                myDatasetWriter.WriteStartElement("row");
                foreach (WebDataSetColumn column in myDatasetColumns)
                {
                    // Values follow the header's column order and are looked up by column name.
                    // The invariant culture keeps numbers and dates independent of the user's
                    // locale.
                    myDatasetWriter.WriteElementString("value", Convert.ToString(row[column.Name], CultureInfo.InvariantCulture));
                }

                myDatasetWriter.WriteEndElement();
            }
        }

        public void SaveDatasetFooter()
        {
            myDatasetWriter.WriteEndElement();
            myDatasetWriter.WriteEndElement();
            myDatasetWriter.Close();
            myDatasetWriter = null;

            // The finished dataset file is copied into the archive and then deleted.
            Write(KIND_DATASET, archive => AddEntry(archive, DATASET_ENTRY, DatasetPath));
            File.Delete(DatasetPath);
        }

        #endregion public methods

        #region private methods

        private void Write(string aKind, Action<ZipArchive> aWriteContent)
        {
            // FileMode.CreateNew throws when OutputPath exists, so each package can be saved only
            // once. Kind is set only after the archive is complete.
            using (var archive = new ZipArchive(new FileStream(OutputPath, FileMode.CreateNew), ZipArchiveMode.Create))
            {
                if (aWriteContent != null)
                {
                    aWriteContent(archive);
                }

                var files = new List<DataPackageResource>();
                foreach (DataPackageResource resource in myResources)
                {
                    // Inline content takes precedence over LocalPath. A resource with neither
                    // content nor an existing local file is left out of both the archive and the
                    // manifest.
                    if (resource.Content != null)
                    {
                        AddEntry(archive, resource.FriendlyName, resource.Content);
                        files.Add(resource);
                    }
                    else if (File.Exists(resource.LocalPath))
                    {
                        AddEntry(archive, resource.FriendlyName, resource.LocalPath);
                        files.Add(resource);
                    }
                }

                // The manifest is written last, because its file list holds only the resources
                // actually added above.
                using (var writer = XmlWriter.Create(archive.CreateEntry(MANIFEST_ENTRY).Open(), new XmlWriterSettings { Indent = true }))
                {
                    writer.WriteStartElement("package");
                    writer.WriteAttributeString("kind", aKind);
                    writer.WriteElementString("sourceName", SourceName ?? string.Empty);
                    writer.WriteElementString("description", Description ?? string.Empty);
                    writer.WriteElementString("memo", Memo ?? string.Empty);
                    writer.WriteStartElement("nodes");
                    foreach (string node in Nodes)
                    {
                        writer.WriteElementString("node", node);
                    }

                    writer.WriteEndElement();
                    writer.WriteStartElement("metadata");
                    foreach (KeyValuePair<string, string> item in Metadata)
                    {
                        writer.WriteStartElement("item");
                        writer.WriteAttributeString("key", item.Key);
                        writer.WriteAttributeString("value", item.Value ?? string.Empty);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteStartElement("files");
                    // Only a web page or a dataset has a main entry. A document or video package
                    // lists just its resources.
                    if (aKind == KIND_WEB_PAGE || aKind == KIND_DATASET)
                    {
                        WriteFile(writer, aKind == KIND_WEB_PAGE ? PAGE_ENTRY : DATASET_ENTRY, aKind, null);
                    }

                    foreach (DataPackageResource resource in files)
                    {
                        WriteFile(writer, resource.FriendlyName, resource.Type.ToString(), resource.Uri);
                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }

            Kind = aKind;
        }

        private static void AddEntry(ZipArchive anArchive, string aName, byte[] aContent)
        {
            // The entry stream is closed before the next entry is created, because in Create mode
            // ZipArchive allows only one open entry at a time.
            using (Stream stream = anArchive.CreateEntry(aName).Open())
            {
                stream.Write(aContent, 0, aContent.Length);
            }
        }

        private static void AddEntry(ZipArchive anArchive, string aName, string aFilePath)
        {
            using (Stream stream = anArchive.CreateEntry(aName).Open())
            using (Stream file = File.OpenRead(aFilePath))
            {
                file.CopyTo(stream);
            }
        }

        private static void WriteFile(XmlWriter aWriter, string aName, string aType, Uri aUri)
        {
            aWriter.WriteStartElement("file");
            aWriter.WriteAttributeString("name", aName);
            aWriter.WriteAttributeString("type", aType);
            // The main page or dataset entry has no source URI, so the attribute is omitted.
            if (aUri != null)
            {
                aWriter.WriteAttributeString("uri", aUri.AbsoluteUri);
            }

            aWriter.WriteEndElement();
        }

        #endregion private methods
    }
}
