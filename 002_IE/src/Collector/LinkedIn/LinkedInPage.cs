namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// This class represents a page of items returned by the Linkedin service
    /// </summary>
    internal class LinkedInPage<T>
    {
        /// <summary>
        /// Gets or sets the values returned by linkedin service
        /// </summary>
        public IEnumerable<T> Values { get; set; }

        /// <summary>
        /// Gets or sets remaining number of items which may not be currently
        /// retrieved
        /// </summary>
        public int RemainingNumberOfItems { get; set; }

        /// <summary>
        /// Gets or sets number of items which were attempted to be retrieved
        /// </summary>
        public int NumberOfItemsAttemptedForRetrieval { get; set; }

        /// <summary>
        /// Next page start index
        /// </summary>
        public int NextPageStartIndex { get; set; }
    }
}
