namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// The kind of a Facebook object; the names match the Graph API's "type" values.
    /// </summary>
    public enum FacebookObjectType
    {
        /// <summary>
        /// Default value, used before the type is known.
        /// </summary>
        Unspecified,
        User,
        Page,
        Group,
        /// <summary>
        /// Handled like User by GetFacebookObject, which runs a search first.
        /// </summary>
        Unknown
    }
}
