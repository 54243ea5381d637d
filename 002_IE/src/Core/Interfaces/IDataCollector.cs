namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    /// <summary>
    /// Collects the data of the page open in the browser into a <see cref="IWebDataPackage"/>.
    /// </summary>
    public interface IDataCollector
    {
        /// <summary>
        /// The name of the collector.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The description shown beside the collector's button.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The description shown while the collector runs.
        /// </summary>
        string DescriptionForProgressDialog { get; }

        /// <summary>
        /// The relative location of the collector's image.
        /// </summary>
        string ImageUrl { get; }

        /// <summary>
        /// The visible identifier of the collector.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Whether the collector can collect the page of the given context.
        /// </summary>
        bool CanCollect(BrowserContext aContext);

        /// <summary>
        /// Collects the data of the given context into the package.
        /// </summary>
        void CollectData(BrowserContext aContext, IWebDataPackage aPackage, IAuthenticationProvider anAuthenticationProvider,
                         INotificationToken aNotificationToken, bool anIncludeCoordinate, out bool aRefreshRequired);
    }
}
