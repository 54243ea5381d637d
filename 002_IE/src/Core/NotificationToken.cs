/*
 * Wraps a BackgroundWorker so that long-running work can check for cancellation and report
 * progress text without handling the worker directly.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System.ComponentModel;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class NotificationToken : Interfaces.INotificationToken
    {
        //// Reference to the current background worker action.
        private readonly BackgroundWorker myBackgroundWorker;

        public NotificationToken(BackgroundWorker aBackgroundWorker)
        {
            this.myBackgroundWorker = aBackgroundWorker;
        }

        public bool CancellationPending
        {
            get
            {
                return myBackgroundWorker.CancellationPending;
            }
        }

        public void UpdateProgressMessage(string aMessage)
        {
            UpdateProgressMessage(aMessage, null);
        }

        /// <summary>
        /// Progress is always reported as 0 percent. Both messages travel in a ProgressUpdate as
        /// the user state, and the one-message overload leaves the second message null.
        /// </summary>
        public void UpdateProgressMessage(string aMessage1, string aMessage2)
        {
            var eventdata = new ProgressUpdate { Message1 = aMessage1, Message2 = aMessage2 };

            //// Pass an ProgressUpdate structure containting our page count status.
            this.myBackgroundWorker.ReportProgress(0, eventdata);
        }
    }
}
