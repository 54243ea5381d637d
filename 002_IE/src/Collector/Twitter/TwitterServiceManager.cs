/*
 * Fetches tweets for a Twitter context (a user timeline, a list, favourites or a term search)
 * through a service proxy and turns them into a table saved into a web data package. GetData
 * authenticates first, then GetDataInternal picks the proxy call from the context. If the response
 * is a 401, or a 400 whose first error code is 215, GetData drops the stored credentials,
 * authenticates again and retries once. The final response either becomes a data set
 * (CreateDataSet defines the columns, BuildDataSet fills one row per kept status, and SetMetaData
 * labels the package), marks the package empty, or is turned into an exception. The proxy and
 * authentication service are fixed at construction and used by every call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Web;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO;
using ZENMEREX.NCapture.IE.Extension.Collector.Twitter.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Properties;


namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
	/// <summary>
	/// Twitter Service Unity
	/// </summary>
	public class TwitterServiceManager
	{
		/// <summary>
		/// If Twitter returns this error code, the oauth tokens are bad and we need to do a fresh login.
		/// </summary>
		const int BAD_AUTHENTICATION_DATA_CODE = 215;

		/// <summary>
		/// Reference to twitter services
		/// </summary>
		private readonly ITwitterServiceProxy myTwitterServiceProxy;
		
		/// <summary>
		/// Reference to authentication services
		/// </summary>
		private readonly ITwitterAuthenticationService myAuthenticationService;
	
		/// <summary>
		/// Initializes a new instance of <see cref="TwitterServiceManager"/>
		/// </summary>
		/// <param name="anAuthenticationProvider"></param>
		public TwitterServiceManager(IAuthenticationProvider anAuthenticationProvider)
		{
			// The same proxy instance is handed to the authentication service, so authentication
			// and data requests go through one proxy.
			myTwitterServiceProxy = new TwitterServiceProxy();
			myAuthenticationService = new TwitterAuthenticationService(
				myTwitterServiceProxy, anAuthenticationProvider);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TwitterServiceManager"/>
		/// </summary>
		/// <param name="aTwitterServiceProxy"></param>
		/// <param name="aTwitterAuthenticationService"></param>
		public TwitterServiceManager(ITwitterServiceProxy aTwitterServiceProxy,
									 ITwitterAuthenticationService aTwitterAuthenticationService)
		{
			// Both dependencies are required; a null here would otherwise only fail later, inside
			// GetData.
			if (aTwitterServiceProxy == null) throw new ArgumentNullException("aTwitterServiceProxy");
			if (aTwitterAuthenticationService == null) throw new ArgumentNullException("aTwitterAuthenticationService");

			myTwitterServiceProxy = aTwitterServiceProxy;
			myAuthenticationService = aTwitterAuthenticationService;
		}

		/// <summary>
		/// Get Data From Twitter
		/// </summary>
		/// <param name="aTwitterContext"></param>
		/// <param name="aPackage"></param>
		/// <param name="aNotificationToken"></param>
		public void GetData(TwitterContext aTwitterContext, IWebDataPackage aPackage,
							INotificationToken aNotificationToken)
		{
		    // The first attempt passes the logged-in screen name; if it fails, no request is made
		    // at all.
		    if (
		        !myAuthenticationService.Authenticate(aTwitterContext, aNotificationToken,
		                                              aTwitterContext.LoggedInUserScreenName))
		    {
		        throw new AuthenticationException(Resources.TwitterCollector_AuthenticationFailed_Message);
		    }

		    // The first request; its response may be replaced by a single retry below.
		    TwitterServiceResponse twitterServiceResponse = GetDataInternal(aTwitterContext, aNotificationToken);

            // Some bad responses may mean that we need to re-authenticate.
            bool isAuthenticationError = false;
            // Only a 400 with a non-empty error list is inspected, and only its first error
            // counts. Example: errors [215, 88] mean re-authenticate, but [88, 215] fall through
            // to the rate-limit branch below.
            if (twitterServiceResponse.StatusCode == HttpStatusCode.BadRequest && twitterServiceResponse.RestError != null && twitterServiceResponse.RestError.Errors.Count > 0 )
            {
                Collector.Twitter.DTO.ErrorList.Error firstError = twitterServiceResponse.RestError.Errors.FirstOrDefault();
                if( firstError != null && firstError.Code == BAD_AUTHENTICATION_DATA_CODE )
                {
                    isAuthenticationError = true;
                }

            }

            // If Twitter error, try re-authenticating
            if ( twitterServiceResponse.StatusCode == HttpStatusCode.Unauthorized || isAuthenticationError)
            {
                // Credentials for the logged-in user are invalidated before re-authenticating, and
                // the second Authenticate gets null as the screen name. The retried response is
                // not checked for auth errors again; it goes straight to the status handling
                // below.
                myAuthenticationService.InvalidateCredentials(aTwitterContext.LoggedInUserScreenName);
                // Reauthenticate
                if( myAuthenticationService.Authenticate(aTwitterContext, aNotificationToken, null) )
                {
                    // Retry the request
                    twitterServiceResponse = GetDataInternal(aTwitterContext, aNotificationToken);
                }
                else
                {
                    throw new AuthenticationException(Resources.TwitterCollector_AuthenticationFailed_Message);
                }
            }

			// collected data
		    if (twitterServiceResponse.Statuses.Count > 0)
		    {
                SetMetaData(aPackage, aTwitterContext);

		        WebDataSet webDataSet = BuildDataSet(twitterServiceResponse.Statuses, aTwitterContext);
                aPackage.SaveDataset(webDataSet);
		    }
		    // No tweets in response
		    else if (twitterServiceResponse.StatusCode == HttpStatusCode.OK)
		    {
		        // The package is flagged empty only for a clean 200 with no tweets.
		        aPackage.IsEmpty = true;
		    }
            // Twitter overloaded
            else if (twitterServiceResponse.StatusCode == HttpStatusCode.InternalServerError || twitterServiceResponse.StatusCode == HttpStatusCode.BadGateway || twitterServiceResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // 500, 502 and 503 are all reported as a server-side error.
                throw new ApplicationException(Resources.ErrorDialog_TwitterServerError);
            }
            // Reached Twitter Rate Limit
            else if (twitterServiceResponse.StatusCode == HttpStatusCode.BadRequest || twitterServiceResponse.StatusCode == (HttpStatusCode)420 || twitterServiceResponse.StatusCode == (HttpStatusCode)429)
            {
                // Because this branch comes after the auth handling, it also catches any 400 that
                // was not error 215, and a 400 that is still there after the retry. 420 and 429
                // are cast from raw numbers since HttpStatusCode has no named members for them.
                throw new ApplicationException(Resources.ErrorDialog_TwitterReachRateLimit);
            }
            else if (twitterServiceResponse.StatusCode != HttpStatusCode.OK && twitterServiceResponse.InnerException != null)
            {
                // Any other non-200 code throws only if the proxy captured an exception; otherwise
                // the method returns and leaves the package untouched.
                throw new ApplicationException(twitterServiceResponse.InnerException.Message);
            }
		}

		/// <summary>
		/// Get Data From Twitter
		/// </summary>
		private TwitterServiceResponse GetDataInternal(TwitterContext aTwitterContext, INotificationToken aNotificationToken)
		{
			TwitterServiceResponse twitterServiceResponse;

            // Credentials are read from the context on every call rather than kept, so a retry
            // uses whatever the context holds at that moment.
            TwitterOAuthCredentials credentials = aTwitterContext.OAuthCredentials;

		    if (aTwitterContext.IsProfilePage)
		    {
		        // The flags passed differ by page: only UserTimeline gets WithReplies, List gets
		        // the owner's ScreenName plus ListName, and Favourite gets neither the retweet nor
		        // the reply flag. An unknown page value throws.
		        switch (aTwitterContext.ProfilePage)
		        {
		            case TwitterProfilePage.UserTimeline:
		                twitterServiceResponse = myTwitterServiceProxy.GetUserTimeline(aTwitterContext.ScreenName, 
		                                                                          aTwitterContext.IncludeRetweets,
		                                                                          aTwitterContext.WithReplies,
		                                                                          aTwitterContext.IncludeCoordinate,
		                                                                          aNotificationToken, credentials);
		                break;
		                
                    case TwitterProfilePage.List:
                        twitterServiceResponse = myTwitterServiceProxy.GetListTimeline(aTwitterContext.ScreenName, 
                                                                                       aTwitterContext.ListName,
		                                                                          aTwitterContext.IncludeRetweets,
						                                                          aTwitterContext.IncludeCoordinate,
						                                                          aNotificationToken, credentials);
                        break;

                    case TwitterProfilePage.Favourite:
                        twitterServiceResponse = myTwitterServiceProxy.GetUserFavorites(aTwitterContext.ScreenName,
						                                                          aTwitterContext.IncludeCoordinate,
						                                                          aNotificationToken, credentials);
                        break;
                    default:
                        throw new ArgumentException("TwitterProfilePage: " + aTwitterContext.ProfilePage + " is not supported.");
		        }
		    }
			else
			{
				// Every context that is not a profile page is treated as a search on Query.
				twitterServiceResponse = myTwitterServiceProxy.Search(aTwitterContext.Query, 
					                                              aTwitterContext.IncludeCoordinate,
					                                              aNotificationToken, credentials);
			}
			return twitterServiceResponse;
		}

		/// <summary>
		/// Build Dataset
		/// </summary>
		/// <param name="aStatusList"></param>
		/// <param name="aTwitterContext"></param>
		private static WebDataSet BuildDataSet(IEnumerable<Status> aStatusList, TwitterContext aTwitterContext)
		{
			// Row keys written below must match the column keys created here, or the row indexer
			// cannot resolve them.
			WebDataSet webDataSet = CreateDataSet();
			foreach (Status status in aStatusList)
			{
				var row = webDataSet.GetNewRow();
				// This mutates the status so that Entities, Hashtags and UserMentions are non-null
				// before they are read below.
				PopulateTwitterEntities(status);
				// A native retweet carries the original tweet; manual "RT @" retweets are detected
				// separately below.
				bool isRetweet = (status.RetweetedStatus != null);

                // inner text includes "RT @[twitterUser]: text..."
                string innerText = status.Text;

				User twitterUser;
				if (isRetweet)
				{
					// For native retweets, the author and text come from the original tweet, and
					// status.User is kept for the RetweetedBy column.
					twitterUser = status.RetweetedStatus.User;
				    innerText = status.RetweetedStatus.Text;
				}
				else
				{
				    // additional detection
                    //  for example user2's tweet "RT @user2: RT @user1: example here"
				    //	user1 will be displayed
					string originalTwitterScreenName = TwitterDataExtractor.ExtractOriginalTwitterUser(status.Text);
					// No "RT @name" pattern was found in the text, so the status's own author is
					// used.
					if (string.IsNullOrEmpty(originalTwitterScreenName))
					{
						twitterUser = status.User;
					}
					else
					{
						// Screen names are compared exactly, so a match depends on case. Example:
						// for "RT @user2: RT @user1: hi", if user1 is among the mentions, a User
						// with only ScreenName and Name is built, so location, bio and counts come
						// out blank or 0. That mention is removed so the Tagged column leaves out
						// the author, and the status counts as a retweet, while innerText keeps
						// the full "RT" text.
						UserMention userMention = status.Entities.UserMentions.Find((UserMention user) =>
						{
							return user.ScreenName == originalTwitterScreenName;
						});
						// The pattern named someone not among the mentions, so the status stays a
						// plain tweet by its poster.
						if (userMention == null)
						{
							twitterUser = status.User;
						}
						else
						{
							// overwrite
							twitterUser = new User()
							{
								ScreenName = userMention.ScreenName,
								Name = userMention.Name
							};

							// a little bit complicated logic, but reuse existed code 
							//	which filters reteeted status by parameter
							status.Entities.UserMentions.Remove(userMention);
							isRetweet = true;
						}
					}
				}

				// This equals IncludeRetweets || !isRetweet: when retweets are excluded, native
				// and detected manual retweets are both skipped.
				if (aTwitterContext.IncludeRetweets || (!aTwitterContext.IncludeRetweets && !isRetweet))
				{
					row[Resources.TwitterDataSet_Column_TweetID] = status.Id;
					// Entity-encoded text is decoded, for example "&amp;" becomes "&".
					row[Resources.TwitterDataSet_Column_Tweet] = HttpUtility.HtmlDecode(innerText);
					row[Resources.TwitterDataSet_Column_Time] = TwitterDataConverter.ToDateTime(status.CreatedAt);
					row[Resources.TwitterDataSet_Column_TweetType] = isRetweet ? Resources.TwitterDataSet_TweetType_Retweet : Resources.TwitterDataSet_TweetType_Tweet;
					// RetweetedBy is the account that posted the status; it is null for plain
					// tweets.
					row[Resources.TwitterDataSet_Column_RetweetedBy] = (isRetweet && status.User != null) ? status.User.ScreenName : null;
					row[Resources.TwitterDataSet_Column_NumberOfRetweets] = status.RetweetCount;
					
					row[Resources.TwitterDataSet_Column_Hashtags] = DataConverter.ToString(status.Entities.Hashtags, " ");
					// Native retweets take mentions from the original tweet; manual ones have no
					// RetweetedStatus and use the status's own list, less the removed author.
					row[Resources.TwitterDataSet_Column_Mentions] = (isRetweet && status.RetweetedStatus != null) ?
                        DataConverter.ToString(status.RetweetedStatus.Entities.UserMentions, " ") :
                        DataConverter.ToString(status.Entities.UserMentions, " ");

					// Without a user, the user columns are left unset but the row is still added.
					if (twitterUser != null)
					{
					    row[Resources.TwitterDataSet_Column_Username] = (twitterUser != null ? twitterUser.ScreenName : "");
                        row[Resources.TwitterDataSet_Column_Name] = !String.IsNullOrEmpty(twitterUser.Name) ? twitterUser.Name : "";
						// Location is trimmed; the other text fields are copied as-is, with null
						// or empty mapped to "".
						row[Resources.TwitterDataSet_Column_Location] = !string.IsNullOrEmpty(twitterUser.Location) ? twitterUser.Location.Trim() : string.Empty;
						row[Resources.TwitterDataSet_Column_Web] = !string.IsNullOrEmpty(twitterUser.Url) ? twitterUser.Url : "";
						row[Resources.TwitterDataSet_Column_Bio] = !string.IsNullOrEmpty(twitterUser.Description) ? twitterUser.Description : "";
						row[Resources.TwitterDataSet_Column_NumberOfTweets] = twitterUser.StatusesCount;
						row[Resources.TwitterDataSet_Column_NumberOfFollowers] = twitterUser.FollowersCount;
						row[Resources.TwitterDataSet_Column_NumberFollowing] = twitterUser.FriendsCount;
						// An empty string is stored when no coordinate is set on the user.
						row[Resources.TwitterDataSet_Column_GeoCode] =
							twitterUser.Coordinate != null ? twitterUser.Coordinate.ToString() : "";
					}

                    webDataSet.AddRow(row);
				}
			}

			return webDataSet;
		}

		/// <summary>
		/// Create Dataset
		/// </summary>
		/// <returns></returns>
		private static WebDataSet CreateDataSet()
		{
			// Each column pairs a resource key (used by BuildDataSet's row indexer) with a fixed
			// name. Only the tweet text is Codable; the three user counts are typed Integer.
			WebDataSet webDataSet = new WebDataSet();
			webDataSet.AddColumn(
				new WebDataSetColumn(Resources.TwitterDataSet_Column_TweetID, "ID", AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_Username, "Username", AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(
				new WebDataSetColumn(Resources.TwitterDataSet_Column_Tweet, "Content", AnalysisType.Codable, DataType.Text));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_Time, "CreatedTime",
			                                          AnalysisType.Classifying, DataType.DateTime));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_TweetType, "TweetType",
													  AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_RetweetedBy, "ReTweetedBy",
													  AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_NumberOfRetweets, "NumberOfReTweets",
													  AnalysisType.Classifying, DataType.Text));
			
			webDataSet.AddColumn(
				new WebDataSetColumn(Resources.TwitterDataSet_Column_Hashtags, "Hashtags", AnalysisType.Classifying, DataType.Text));
			
			webDataSet.AddColumn(
				new WebDataSetColumn(Resources.TwitterDataSet_Column_Mentions, "Tagged", AnalysisType.Classifying, DataType.Text));
			
			webDataSet.AddColumn(
				new WebDataSetColumn(Resources.TwitterDataSet_Column_Name, "Name", AnalysisType.Classifying, DataType.Text));
			
			
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_Location, "Location",
													  AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_Web, "Web",
													  AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(
				new WebDataSetColumn(Resources.TwitterDataSet_Column_Bio, "Bio", AnalysisType.Classifying, DataType.Text));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_NumberOfTweets, "NumberOfTweets",
													  AnalysisType.Classifying, DataType.Integer));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_NumberOfFollowers, "NumberOfFollowers",
													  AnalysisType.Classifying, DataType.Integer));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_NumberFollowing, "NumberFollowing",
													  AnalysisType.Classifying, DataType.Integer));
			webDataSet.AddColumn(new WebDataSetColumn(Resources.TwitterDataSet_Column_GeoCode, "Coordinates", AnalysisType.Classifying, DataType.Text));
			
            

			return webDataSet;
		}

		/// <summary>
		/// Popluate Metadata
		/// </summary>
		/// <param name="aPackage"></param>
		private static void SetMetaData(IWebDataPackage aPackage, TwitterContext aTwitterContext)
		{
			string dataIdentifier;
			string dataType;
			// This switch mirrors the one in GetDataInternal, so a new page type must be added to
			// both or it throws here after the data is fetched.
			if (aTwitterContext.IsProfilePage)
			{
				switch (aTwitterContext.ProfilePage)
				{
                    case TwitterProfilePage.UserTimeline:
                        dataType = "User Stream";
                        dataIdentifier = aTwitterContext.ScreenName;
						break;

					case TwitterProfilePage.List:
                        dataType = "List";
                        // A list is identified by its name, not by its owner's screen name.
                        dataIdentifier = aTwitterContext.ListName;
						break;

                    case TwitterProfilePage.Favourite:
                        dataType = "Favourites";
                        dataIdentifier = aTwitterContext.ScreenName;
                        break;
                    default:
				        throw new ArgumentException("TwitterProfilePage: " + aTwitterContext.ProfilePage + " is not supported.");
				}
				
			}
			else
			{
				dataType = "Term Search";
				dataIdentifier = aTwitterContext.Query;
			}

			// The package receives exactly two metadata entries, under the keys "dataType" and
			// "dataIdentifier".
			aPackage.Metadata["dataType"] = dataType;
			aPackage.Metadata["dataIdentifier"] = dataIdentifier;
		}

		/// <summary>
		/// Popluate Twitter Entities
		/// </summary>
		/// <param name="aStatus"></param>
		private static void PopulateTwitterEntities(Status aStatus)
		{
			// Build TweetEntity if it does not exist
			if (aStatus.Entities == null)
				aStatus.Entities = new TweetEntity();

			// Entities from the response are kept; only a missing list is rebuilt by extracting
			// hashtags from the tweet text.
			if (aStatus.Entities.Hashtags == null)
			{
				aStatus.Entities.Hashtags = new List<Hashtag>();
				List<string> hashtags = TwitterDataExtractor.ExtractHashtags(aStatus.Text);
				foreach (string hashtag in hashtags)
				{
					aStatus.Entities.Hashtags.Add(new Hashtag()
					{
						Text = hashtag
					});
				}
			}

			if (aStatus.Entities.UserMentions == null)
			{
				// Mentions taken from the text carry only a screen name, so their Name is null.
				aStatus.Entities.UserMentions = new List<UserMention>();
				List<string> mentions = TwitterDataExtractor.ExtractMentions(aStatus.Text);
				foreach (string screenName in mentions)
				{
					aStatus.Entities.UserMentions.Add(new UserMention()
					{
						ScreenName = screenName
					});
				}
			}
		}

		

    }
}
