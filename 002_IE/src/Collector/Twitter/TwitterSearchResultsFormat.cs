namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// The kind of search results (the search API's result_type).
    /// </summary>
    public enum TwitterSearchResultsFormat
    {
        /// <summary>
        /// These match the search API's result_type values mixed, recent and popular.
        /// </summary>
        Mixed,
        Recent,
        Popular
    }
}
