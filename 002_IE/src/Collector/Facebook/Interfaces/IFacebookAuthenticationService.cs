using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.Interfaces
{
    /// <summary>
    /// Signs the user in to Facebook and keeps the access token.
    /// </summary>
    public interface IFacebookAuthenticationService
    {
        /// <summary>
        /// Sets the context's access token, from the stored credentials or by signing in; false when that fails.
        /// </summary>
        bool Authenticate(FacebookContext aFacebookContext, INotificationToken aNotificationToken);

        /// <summary>
        /// Forgets the stored credentials of the account.
        /// </summary>
        void InvalidateCredentials(string anAccountName);
    }
}
