using System.Collections.Generic;
using ZENMEREX.NCapture.IE.Extension.Core.DOM;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage.Interfaces
{
    /// <summary>
    /// Data shared by the processors of one capture.
    /// </summary>
    public interface IProcessingCache
    {
        /// <summary>
        /// The notification channel of the capture.
        /// </summary>
        INotificationToken NotificationToken { get; }

        /// <summary>
        /// The style sheets that were active when NCapture was run.
        /// </summary>
        IEnumerable<NcStylesheet> Stylesheets { get; }
    }
}
