/*
 * The Graph API calls of the Facebook collector; all return a FacebookServiceResponse, except the
 * group lookup, which returns a GroupInfo.
 */
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.Interfaces
{
    /// <summary>
    /// The Facebook Graph API calls of the Facebook collector.
    /// </summary>
    public interface IFacebookServiceProxy
    {
        FacebookServiceResponse GetFacebookObject(FacebookContext aFacebookContext);

        /// <summary>
        /// The page size is passed by reference, so an implementation can change it for the
        /// caller's later pages.
        /// </summary>
        FacebookServiceResponse GetWallPosts(FacebookContext aFacebookContext, string aNextPageUrl, INotificationToken aNotificationToken, ref int aPostsPerPage);

        FacebookServiceResponse GetPageInfo(FacebookContext aFacebookContext, string url);

        FacebookServiceResponse GetLoggedUserId(string token);

        GroupInfo GetPublicGroupId(string token, string title);
    }
}
