/*
 * Decides whether the current browser page is a Twitter page it can capture and, if so, fetches
 * that page's tweets into a web data package. CanCollect maps the location and document to a
 * TwitterContext and sets the description for the chosen mode. CollectData maps the page again,
 * strips location operators from a search query, fills the package metadata and hands the context
 * to TwitterServiceManager.GetData. The retweet mode is fixed at construction and selects both the
 * identifier and the icon.
 */
using System;
using System.Windows.Forms;
using ZENMEREX.NCapture.IE.Extension.Collector.Twitter.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Core;
using System.Text.RegularExpressions;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Properties;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    public class TwitterDataCollector : IDataCollector
    {
        /// <summary>
        /// Two identifiers let the retweet and plain variants exist as distinct collectors;
        /// Identifier picks one from myIncludeRetweets.
        /// </summary>
        public const string IDENTIFIER_TWITTER_WITH_RETWEETS = "D53E78B4-B70F-454D-A298-F9226857DB0B";
        public const string IDENTIFIER_TWITTER = "298490EA-2564-415B-BFFF-D3FB28613982";
        private readonly bool myIncludeRetweets;
        private TwitterServiceManager myServiceManager;
        /// <summary>
        /// Changes only inside CanCollect, and only when that call accepts the page, so it keeps
        /// the text chosen for the last accepted page.
        /// </summary>
        private string myDescription = string.Empty;

        public TwitterDataCollector(bool aIncludeRetweets)
        {
            myIncludeRetweets = aIncludeRetweets;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so a collector built with a supplied manager
        /// always excludes retweets.
        /// </summary>
        public TwitterDataCollector(TwitterServiceManager aTwitterServiceManager) : this()
        {
            myServiceManager = aTwitterServiceManager;
        }

        public TwitterDataCollector()
        {
            myIncludeRetweets = false;
        }

        public string Name
        {
            get { return Resources.Collector_Twitter; }
        }

        public string Description
        {
            get { return myDescription; }
        }

        public string DescriptionForProgressDialog => Resources.Collector_Tweets;

        public string ImageUrl => myIncludeRetweets ? "..\\Resources\\retweet_as_dataset.ico" : "..\\Resources\\dataset.png";

        public string Identifier => myIncludeRetweets ? IDENTIFIER_TWITTER_WITH_RETWEETS : IDENTIFIER_TWITTER;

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

            TwitterContext twitterContext = TwitterUrlMapper.GetContext(aContext.Location, aContext.HtmlDocument.Document);

            bool isProfilePageOrTimelinePage;
            // With retweets included, any page that maps to a context qualifies. The description
            // mentions retweets only for profile pages other than Favourite.
            if (myIncludeRetweets)
            {
                isProfilePageOrTimelinePage = twitterContext != null;
                if (isProfilePageOrTimelinePage)
                {
                    if ((twitterContext.IsProfilePage) && (twitterContext.ProfilePage != TwitterProfilePage.Favourite))
                    {
                        myDescription = Resources.Collector_TwitterTweetsAsDatasetIncludingRetweets;
                    }
                    else
                    {
                        myDescription = Resources.Collector_TwitterTweetsAsDataset;
                    }
                }
            }
            else
            {
                // Without retweets, only profile pages other than Favourite qualify. A context
                // whose IsProfilePage is false, or a Favourite profile page, returns false and
                // leaves the description unchanged.
                isProfilePageOrTimelinePage = ((twitterContext != null) && (twitterContext.IsProfilePage) && (twitterContext.ProfilePage != TwitterProfilePage.Favourite));
                if (isProfilePageOrTimelinePage)
                {
                    myDescription = Resources.Collector_TwitterTweetsAsDatasetExcludingRetweets;
                }
            }

            return isProfilePageOrTimelinePage;
        }

        public void CollectData(BrowserContext aContext, IWebDataPackage aPackage, IAuthenticationProvider anAuthenticationProvider, INotificationToken aNotificationToken, bool anIncludeCoordinate, out bool aRefreshRequired)
        {
            if (aContext == null)
            {
                throw new ArgumentNullException("aContext");
            }

            if (aPackage == null)
            {
                throw new ArgumentNullException("aPackage");
            }

            // Created from the authentication provider on first use, then reused for every later
            // call.
            if (myServiceManager == null)
            {
                myServiceManager = new TwitterServiceManager(anAuthenticationProvider);
            }

            // Expects a page that CanCollect accepted, because HtmlDocument and the mapped context
            // are used here without null checks.
            TwitterContext twitterContext = TwitterUrlMapper.GetContext(aContext.Location, aContext.HtmlDocument.Document);
            twitterContext.IncludeRetweets = myIncludeRetweets;
            twitterContext.IncludeCoordinate = anIncludeCoordinate;
            // A page with no logged-in user name asks the caller for a refresh, but the capture
            // still goes ahead.
            aRefreshRequired = string.IsNullOrEmpty(twitterContext.LoggedInUserScreenName);

            if (!String.IsNullOrEmpty(twitterContext.Query))
            {
                // Removes near: and within: operators, each with a quoted or bare value. For
                // example, 'cats near:"New York" within:15mi' loses both operators and leaves
                // 'cats'. A bare value must be at least two characters long to match. After
                // stripping, the user is shown the trimmed query and the capture continues with
                // it.
                MatchCollection matches = Regex.Matches(twitterContext.Query, "(\\s?near:\\s*(\\\"(.*?)\\\"|[^\\\"](\\w+)))|(\\s?within:\\s*(\\w+))", RegexOptions.IgnoreCase);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        twitterContext.Query = twitterContext.Query.Replace(match.Value, "");
                    }

                    string result = String.Format(Resources.TwitterCollector_QueryInvalidParameter_Message, twitterContext.Query);
                    MessageBox.Show(result, Resources.TwitterCollector_QueryInvalidParameter_Capture);
                }
            }

            // Metadata is written before fetching starts; the access time is UTC in the "u"
            // universal sortable format.
            aPackage.Metadata["url"] = aContext.Location.AbsoluteUri;
            aPackage.Metadata["title"] = aContext.HtmlDocument.Title;
            aPackage.Metadata["accessDate"] = DateTime.UtcNow.ToString("u");
            aPackage.Metadata["dataOrigin"] = "Twitter";
            myServiceManager.GetData(twitterContext, aPackage, aNotificationToken);
        }
    }
}
