/*
 * The Twitter API calls of the Twitter collector. Each takes the OAuth credentials that sign it
 * and a notification token for progress and cancellation, and returns a TwitterServiceResponse.
 */
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.Interfaces
{
    /// <summary>
    /// The Twitter API calls of the Twitter collector.
    /// </summary>
    public interface ITwitterServiceProxy
    {
        /// <summary>
        /// Only the user timeline takes a replies flag, and neither favorites nor search takes a
        /// retweets flag.
        /// </summary>
        TwitterServiceResponse GetUserTimeline(string aScreenName, bool anIncludeRetweets, bool aWithReplies, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials);

        TwitterServiceResponse GetListTimeline(string aScreenName, string aListName, bool anIncludeRetweets, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials);

        TwitterServiceResponse GetUserFavorites(string aScreenName, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials);

        TwitterServiceResponse Search(string aQuery, bool anIncludeCoordinates, INotificationToken aNotificationToken, TwitterOAuthCredentials anAuthenticationCredentials);
    }
}
