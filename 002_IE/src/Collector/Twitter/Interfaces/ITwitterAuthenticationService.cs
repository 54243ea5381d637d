using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.Interfaces
{
    /// <summary>
    /// Signs the user in to Twitter and keeps the OAuth credentials.
    /// </summary>
    public interface ITwitterAuthenticationService
    {
        /// <summary>
        /// Sets the context's OAuth credentials for the screen name, from the stored credentials or by signing in; false when that fails.
        /// </summary>
        bool Authenticate(TwitterContext aTwitterContext, INotificationToken aNotificationToken, string aScreenName);

        /// <summary>
        /// Forgets the stored credentials of the account.
        /// </summary>
        void InvalidateCredentials(string anAccountName);
    }
}
