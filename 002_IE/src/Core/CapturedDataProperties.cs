namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.Collections.Generic;
    using ZENMEREX.NCapture.IE.Extension.Core;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Core.DTO;

    /// <summary>
    /// The captured data properties class.
    /// </summary>
    public class CapturedDataProperties
    {
        private IEnumerable<IDataCollector> myCollectors;
        /// <summary>
        /// Nothing checks that the selected collector is one of DataCollectors.
        /// </summary>
        private IDataCollector mySelectedCollector;
        /// <summary>
        /// Unlike the string fields, this starts as null and stays null until Nodes is assigned.
        /// </summary>
        private IEnumerable<String> myNodes;
        private String mySourceName = String.Empty;
        private String myMemo = String.Empty;
        private String myOutputPath = String.Empty;
        private String myDescription = String.Empty;
        /// <summary>
        /// Coordinates are captured by default until a caller sets this to false.
        /// </summary>
        private bool myIncludeCoordinates = true;

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="aListOfCollector">List of <see cref="IDataCollector"/> implementers.</param>
        public CapturedDataProperties(IEnumerable<IDataCollector> aListOfCollector)
        {
            // The sequence is stored as given, neither copied nor enumerated, and null is
            // accepted. A lazily built sequence is evaluated each time a caller enumerates
            // DataCollectors.
            myCollectors = aListOfCollector;
        }

        /// <summary>
        /// Gets or sets the <see cref="BrowserContext"/>.
        /// </summary>
        public BrowserContext Context { get; set; }

        /// <summary>
        /// Gets or sets the available <see cref="IDataCollector"/> implementers.
        /// </summary>
        public IEnumerable<IDataCollector> DataCollectors
        {
            get { return myCollectors; }
            set { myCollectors = value; }
        }
        
        /// <summary>
        /// Gets or sets the source name.
        /// </summary>
        public String SourceName
        {
            get { return mySourceName; }
            // The stored value is the result of FileHelper.MakeFileNameValid, so reading
            // SourceName back can differ from what was assigned. The String.Empty default on the
            // field does not go through that call.
            set { mySourceName = FileHelper.MakeFileNameValid(value); }
        }

        /// <summary>
        /// Gets or sets the nodes to record the source against
        /// </summary>
        public IEnumerable<String> Nodes
        {
            get { return myNodes; }
            set { myNodes = value; }
        }

        /// <summary>
        /// Gets or sets the memo that will be associated with the source data.
        /// </summary>
        public String Memo
        {
            get { return myMemo; }
            set { myMemo = value; }
        }

        /// <summary>
        /// Gets or sets the source output location.
        /// </summary>
        public String OutputPath
        {
            get { return myOutputPath; }
            set { myOutputPath = value; }
        }

        /// <summary>
        /// Gets or sets the selected source.
        /// </summary>
        public IDataCollector SelectedCollector
        {
            get { return mySelectedCollector; }
            set { mySelectedCollector = value; }
        }

        /// <summary>
        /// Gets or sets the captured page description.
        /// </summary>
        public String Description
        {
            get { return myDescription; }
            set { myDescription = value; }
        }

        /// <summary>
        /// Gets or sets the flag denoting whether co-ordination information should be captured with the content
        /// </summary>
        public bool IncludeCoordinates
        {
            get
            {
                return myIncludeCoordinates;
            }
            set
            {
                myIncludeCoordinates = value;
            }
        }
    }
}
