using System.Collections.Generic;
using ZENMEREX.NCapture.IE.Extension.Core.DOM;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces;


namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// A cache for data required by processors between processing files.
    /// </summary>
    public class ProcessingCache : IProcessingCache
    {
        /// <summary>
        /// Both arguments are stored as given, without null checks. The stylesheet sequence is
        /// enumerated again on each pass over Stylesheets, so a lazy query runs again every time.
        /// </summary>
        public ProcessingCache(INotificationToken aNotificationToken, IEnumerable<NcStylesheet> aStylesheetCollection)
        {
            NotificationToken = aNotificationToken;
            Stylesheets = aStylesheetCollection;
        }

        /// <summary>
        /// The notification channel for errors and warnings from resolving a source uri.
        /// A single instance of this shared between all of the processors.
        /// </summary>
        public INotificationToken NotificationToken { get; private set; }

        /// <summary>
        /// A collection of the style sheets that that active when NCapture was run.
        /// </summary>
        public IEnumerable<NcStylesheet> Stylesheets { get; private set; }
       
    }
}
