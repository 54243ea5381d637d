/*
 * Decides whether the browser is showing a Facebook group or page and, if so, fills a data package
 * with page metadata and the data fetched by FacebookServiceManager. Both public entry points
 * share the FacebookContext field: CanCollect may fill it, and CollectData passes it back to the
 * manager and stores the result. Host checks and context lookup happen before any data is
 * requested.
 */
using System;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Properties;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    public class FacebookDataCollector : IDataCollector
    {
        public const string IDENTIFIER_FACEBOOK = "A17FE0F8-65F7-403F-AA25-CFF9D3DE97CC";

        /// <summary>
        /// Cached between calls. CanCollect replaces it only when it is null or its
        /// FacebookLocation differs from the current absolute URI, while CollectData replaces it on
        /// every call.
        /// </summary>
        public FacebookContext FacebookContext;


        #region IDataCollector Members

        public string Name
        {
            get { return Resources.Collector_Facebook; }
        }

        public string Description
        {
            get { return Resources.Collector_FacebookPostsAsDataset; }
        }

        public string DescriptionForProgressDialog
        {
            get { return Resources.Collector_FacebookPosts; }
        }

        public string ImageUrl
        {
            get { return @"..\Resources\dataset.png"; }
        }

        public string Identifier
        {
            get { return IDENTIFIER_FACEBOOK; }
        }

        public IAuthenticationProvider AuthenticationProvider
        {
            get; set;
        }

        public INotificationToken NotificationToken
        {
            get; set;
        }

        /// <summary>
        /// Throws on a null context and returns false when there is no HTML document or the host is
        /// not Facebook. Otherwise it asks the manager, built with the AuthenticationProvider
        /// property, whether the URL and title are a group or page.
        /// </summary>
        public bool CanCollect(BrowserContext aContext)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }

            if (aContext.HtmlDocument == null)
            {
                return false;
            }

            if (!IsFacebookPage(aContext))
            {
                return false;
            }

            FacebookServiceManager manager = new FacebookServiceManager(aContext.ResourceProvider, AuthenticationProvider);

            // If the stored location already equals the current absolute URI, the cached context
            // is reused without a new lookup.
            if (FacebookContext == null || FacebookContext.FacebookLocation != aContext.Location.AbsoluteUri)
            {
                FacebookContext = manager.GetFacebookContext(FacebookContext, aContext.Location, aContext.HtmlDocument.Title, NotificationToken);
            }

            return manager.IsGroupsOrPage(FacebookContext, aContext.Location, aContext.HtmlDocument.Title);
        }

        private bool IsFacebookPage(BrowserContext aContext)
        {
            if (aContext == null || aContext.Location == null)
            {
                return false;
            }

            return aContext.Location.Host.EndsWith(".facebook.com", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Uses the authentication provider and notification token passed as arguments, not the
        /// properties. aRequiresRefresh is always set to false here.
        /// </summary>
        public void CollectData(BrowserContext aContext, IWebDataPackage aPackage, IAuthenticationProvider anAuthenticationProvider,
            INotificationToken aNotificationToken, bool anIncludeCoordinate, out bool aRequiresRefresh)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }

            if (aPackage == null)
            {
                throw new ArgumentNullException("aPackage");
            }

            aRequiresRefresh = false;

            aPackage.Metadata["url"] = aContext.Location.AbsoluteUri;
            aPackage.Metadata["title"] = aContext.HtmlDocument.Title;
            // The "u" format gives a sortable UTC string shaped as yyyy-MM-dd HH:mm:ssZ.
            aPackage.Metadata["accessDate"] = DateTime.UtcNow.ToString("u");
            aPackage.Metadata["dataOrigin"] = "Facebook";

            FacebookServiceManager manager = new FacebookServiceManager(aContext.ResourceProvider, anAuthenticationProvider);
            FacebookContext = manager.GetFacebookContext(FacebookContext, aContext.Location,
                aContext.HtmlDocument.Title, aNotificationToken);

            // Set on the newly returned context before GetData receives it.
            FacebookContext.IncludeCoordinate = anIncludeCoordinate;
            manager.GetData(FacebookContext, aPackage, aNotificationToken);
        }

        #endregion
    }
}
