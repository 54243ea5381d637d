namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// The profile page of a Twitter user being viewed.
    /// </summary>
    public enum TwitterProfilePage
    {
        /// <summary>
        /// Values are numbered from 0 in this order; reordering changes any stored number.
        /// </summary>
        UserTimeline,
        List,
        Favourite
    }
}
