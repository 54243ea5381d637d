/*
 * Pulls a captured object's data from the Facebook Graph API and turns the JSON into post,
 * comment, user and photo objects. Every call goes through the static Request helper. Request
 * sends a RestRequest on a client from the injected factory, which is this class by default. It
 * deserializes a 200 body, and on other statuses it copies the status and error detail onto a
 * FacebookServiceResponse. GetWallPosts drives the main path: it fetches one feed page, pads and
 * filters the posts, and reads comments on up to five concurrent delegate calls. It then resolves
 * posters in batches, downloads photos and can geocode locations. The post count, comment count
 * and error flag are instance fields that each GetWallPosts run resets and its worker calls write.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Net;
	using System.Threading;

	using Hammock;
	using Hammock.Retries;

	using Newtonsoft.Json;

	using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO;
	using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.GeoCoder;
	using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;
	using ZENMEREX.NCapture.IE.Extension.GeoCoder.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.Properties;

	#endregion

	/// <summary>
	/// When built with the single-argument constructor, the proxy is its own IRestClientFactory, so
	/// CreateClient below supplies every client.
	/// </summary>
	public class FacebookServiceProxy : IFacebookServiceProxy, IRestClientFactory
	{

		#region Constants and Fields

		/// <summary>
		/// Retry count that CreateClient puts on its policy; GetWallPosts replaces the feed
		/// client's policy with one of two retries.
		/// </summary>
		public const int DEFAULT_RETRY_COUNT = 4;

		/// <summary>
		/// Base address of every request, read from the FACEBOOK_GRAPH_URL environment variable on
		/// each access, with the built-in versioned Graph address as fallback. Paging links are cut
		/// by this string's length plus one for the slash, so it must match the prefix of the Next
		/// links the server returns.
		/// </summary>
		public static string FACEBOOK_GRAPH_API { get { return Environment.GetEnvironmentVariable("FACEBOOK_GRAPH_URL") ?? "https://graph.facebook.com/v3.3"; } }

		private const string QUERY_ACCESS_TOKEN = "access_token";

		private const string QUERY_IDS = "ids";

		private const string QUERY_FIELDS = "fields";

		private const string QUERY_LIMIT = "limit";

		/// <summary>
		/// Pre-joined query fragment that asks for each object's metadata type; GetPageInfo and
		/// SortPosterTypes append it, and PopulateHashTables sorts ids by the type it returns.
		/// </summary>
		private const string QUERY_OBJECT_TYPE = "metadata=1&fields=id,metadata{type}";

		// only allow 5 Http requests at a time to avoid saturating all available network connections
		private const int MAX_COLLECT_COMMENT_THREADS = 5;

		/// <summary>
		/// Turns the distinct "city,country" strings collected from posters into GeoName entries in
		/// GeoCoordinates.
		/// </summary>
		private readonly IGeoCoderService myGeoCoderService;

		/// <summary>
		/// Number of posts kept after filtering in the current GetWallPosts run; it is only shown
		/// in progress messages.
		/// </summary>
		private int myPostsCount;

		/// <summary>
		/// Running comment total across the concurrent worker calls; RetrieveComments adds to it
		/// with Interlocked.Add.
		/// </summary>
		private int myCommentsCount;

		/// <summary>
		/// Set by the first worker whose request did not end with 200. GetWallPosts then starts no
		/// new workers and returns early, and RetrieveComments checks it between pages.
		/// </summary>
		private bool myHasErrors;

		/// <summary>
		/// Supplies a new RestClient to each public method and to each comment worker.
		/// </summary>
		private readonly IRestClientFactory myClientFactory;

		/// <summary>
		/// Downloads photo URLs and returns the local path that is stored on each Photo.
		/// </summary>
		private readonly IResourceProvider myResourceProvider;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Production constructor: clients come from this class's own CreateClient, and a new
		/// GeoCoderService is created.
		/// </summary>
		public FacebookServiceProxy(IResourceProvider aResourceProvider)
		{
			this.myClientFactory = this;
			this.myResourceProvider = aResourceProvider;
			this.myGeoCoderService = new GeoCoderService();
		}

		/// <summary>
		/// Lets the caller supply the client factory, resource provider and geocoder, for example
		/// substitutes in tests.
		/// </summary>
		public FacebookServiceProxy(IRestClientFactory aClientFactory, IResourceProvider aResourceProvider, IGeoCoderService aGeoCoderService)
		{
			this.myClientFactory = aClientFactory;
			this.myResourceProvider = aResourceProvider;
			this.myGeoCoderService = aGeoCoderService;
		}

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Loads the captured object itself. For User or Unknown objects a page search runs first,
		/// and if the search is empty or fails, a fresh NoContent response with code AllowUserRetry
		/// comes back instead. Otherwise the object is read by id, and a failed read leaves
		/// FacebookObject null with its status on the response.
		/// </summary>
		public FacebookServiceResponse GetFacebookObject(FacebookContext aFacebookContext)
		{
			if (aFacebookContext == null)
			{
				throw new ArgumentNullException("aFacebookContext");
			}
			FacebookServiceResponse serviceResponse = new FacebookServiceResponse();
			RestClient restClient = this.myClientFactory.CreateClient();
			string path;

			if (aFacebookContext.ObjectType == FacebookObjectType.User || aFacebookContext.ObjectType == FacebookObjectType.Unknown)
			{
				//For logged in users, our users are not verified yet, so we need to do a 
				//search to check if Facebook returns back result for the user in subject
				path = string.Format("search?q={0}&type=page&{1}={2}", aFacebookContext.ObjectId, QUERY_ACCESS_TOKEN, aFacebookContext.OAuthAccessToken);
				// A failed search returns null and falls into the NoContent branch, so the status
				// the search wrote to serviceResponse is not returned.
				FacebookSearchObject facebookObject = Request<FacebookSearchObject>(path, restClient, serviceResponse);
				if (facebookObject == null || facebookObject.Data.Count == 0)
				{
					return new FacebookServiceResponse
							   {
								   StatusCode = HttpStatusCode.NoContent,
								   ErrorDetail = new ErrorDetail
													 {
														 Message = Resources.FacebookCapture_UserPostFailed,
														 Code = "AllowUserRetry",
														 Type = string.Empty,
													 },
							   };
				}
			}
			// Reads the object by id with the caller's token, reusing the same client and response
			// as the search.
			path = string.Format("{0}?{1}={2}", aFacebookContext.ObjectId, QUERY_ACCESS_TOKEN, aFacebookContext.OAuthAccessToken);
			serviceResponse.FacebookObject = Request<FacebookObject>(path, restClient, serviceResponse);
			return serviceResponse;
		}

		/// <summary>
		/// Returns one feed page with comments, poster details and photos filled in. aNextPageUrl
		/// is a path relative to the Graph base; null or empty starts at the first page. The
		/// returned NextPageUrl has the same form for the next call. aPostsPerPage is passed by ref
		/// because a server error lowers it to 25 for later calls too. Every early return hands
		/// back the response with its status and no posts.
		/// </summary>
		public FacebookServiceResponse GetWallPosts(
			FacebookContext aFacebookContext,
			string aNextPageUrl,
			INotificationToken aNotificationToken,
			ref int aPostsPerPage)
		{
			if (aFacebookContext == null)
			{
				throw new ArgumentNullException("aFacebookContext");
			}
			if (aNotificationToken == null)
			{
				throw new ArgumentNullException("aNotificationToken");
			}

			FacebookServiceResponse serviceResponse;
			ObjectList<Post> posts = null;
			RestClient restClient = this.myClientFactory.CreateClient();
			// This client retries at most twice; RetrieveUserDetails and RetrievePhotos later
			// reuse it for their batch lookups.
			restClient.RetryPolicy = new RetryPolicy { RetryCount = 2 };

			bool hasError = false;
			do
			{
				serviceResponse = new FacebookServiceResponse();

				// A blank page path means the first page, built as objectId/feed with the limit,
				// Post.JsonFields and the token. For example, object 123 with 100 per page gives
				// 123/feed?limit=100&fields=...&access_token=....
				if (string.IsNullOrEmpty(aNextPageUrl))
				{
					aNextPageUrl = string.Format(
						"{0}/{1}?{2}={3}&{4}={5}&{6}={7}",
						aFacebookContext.ObjectId,
						"feed",
						FacebookServiceProxy.QUERY_LIMIT,
						aPostsPerPage,
						FacebookServiceProxy.QUERY_FIELDS,
						Post.JsonFields,
						FacebookServiceProxy.QUERY_ACCESS_TOKEN,
						aFacebookContext.OAuthAccessToken);
				}

				// Sets the Graph base on the reused client before each attempt.
				restClient.Authority = FACEBOOK_GRAPH_API;
				posts = Request<ObjectList<Post>>(aNextPageUrl, restClient, serviceResponse);

				// Cancellation is checked after the request, so a cancelled run returns whatever
				// status that request left.
				if (aNotificationToken.CancellationPending)
				{
					return serviceResponse;
				}

				// if there was an error retrieving the posts and this is the first time we're doing this lower the number of posts and try again
				if (serviceResponse.StatusCode == HttpStatusCode.InternalServerError && !hasError)
				{
					// The retry starts again from the first page because aNextPageUrl is cleared,
					// and the smaller page size stays in the caller's variable. Only one retry
					// happens: on the second pass hasError is already true, so the else branch
					// ends the loop even if the request fails again.
					aPostsPerPage = 25;
					hasError = true;
					aNextPageUrl = null;
				}
				else
				{
					hasError = false;
				}
			}
			while (hasError);

			// With nothing to enrich, the response goes back as the request left it, with no posts
			// and NextPageUrl unset.
			if (posts == null || posts.Data == null || posts.Data.Count == 0)
			{
				return serviceResponse;
			}

			// ***** give posts without attachments an empty status attachment
			var htmlPosts = posts.Data
				.Select(c => c)
				.Where(r => r.Attachments == null)
				.ToList();

			// Each post without attachments gets exactly one status attachment with an empty
			// Target. The filter below and RetrievePhotos read Attachments.Data[0] and its Target
			// on every post, so they rely on this step.
			if (htmlPosts != null)
			{
				foreach (var htmlPost in htmlPosts)
				{
					htmlPost.Attachments = new ObjectList<Attachment>
						{
							Data = new List<Attachment>(0)
						};
					htmlPost.Attachments.Data.Add(new Attachment()
						{
							MediaType = "status",
							Target = new Target(),
						});
				}
			}

			// **** save the next page url based on empty posts along with the html links removed
			serviceResponse.NextPageUrl = (posts.Paging != null && !string.IsNullOrEmpty(posts.Paging.Next))
					? posts.Paging.Next.Substring(FACEBOOK_GRAPH_API.Length + 1) :
					string.Empty;

			// **** remove html and empty posts
			posts.Data.RemoveAll(
				post =>
				{
					// A post is dropped only when its first attachment is a status or link and its
					// message, target id, unshimmed URL and Source are all empty. For example, a
					// status post that has only a message stays.
					if (post.Attachments.Data[0].MediaType.Equals("status", StringComparison.OrdinalIgnoreCase)
						|| post.Attachments.Data[0].MediaType.Equals("link", StringComparison.OrdinalIgnoreCase))
					{
						if (string.IsNullOrEmpty(post.Message) && String.IsNullOrEmpty(post.Attachments.Data[0].Target.id) && string.IsNullOrEmpty(post.Attachments.Data[0].UrlUnshimmed))
							return string.IsNullOrEmpty(post.Source);
					}
					return false;
				});

			// NextPageUrl was set before filtering, so a page whose posts were all removed still
			// tells the caller where the next page is.
			if (posts.Data.Count == 0)
			{
				return serviceResponse;
			}
			//******* end of remove html links and posts with no content

			this.myPostsCount = posts.Data.Count;
			// Both counters are reset before any worker starts, so the progress text counts this
			// page only.
			this.myCommentsCount = 0;

			aNotificationToken.UpdateProgressMessage(
						string.Format(
							Resources.FacebookCaptureProgress_ProgressUpdateMessage1,
							this.myPostsCount,
							this.myCommentsCount));

			// ***** First step to kick off a bunch of threads to starting executing in order to work on getting the Comments in parallel
			WaitHandle[] waitHandles = new WaitHandle[FacebookServiceProxy.MAX_COLLECT_COMMENT_THREADS];

			// nextHandle counts the slots filled so far. Once all five hold a worker, each further
			// post waits for any worker to finish and reuses that slot.
			int nextHandle = 0;
			myHasErrors = false;
			foreach (Post post in posts.Data)
			{
				// BeginInvoke runs GetCommentsForSinglePost on a thread-pool thread and only its
				// wait handle is kept. Outcomes reach this method through myHasErrors and
				// serviceResponse, not through the bool the delegate returns.
				var dlg = new GetCommentsForSinglePostDelegate(this.GetCommentsForSinglePost);
				if (nextHandle < MAX_COLLECT_COMMENT_THREADS)
				{
					waitHandles[nextHandle] = dlg.BeginInvoke(
														aFacebookContext.OAuthAccessToken,
														post,
														aNotificationToken,
														serviceResponse,
														null,
														null).AsyncWaitHandle;
					nextHandle++;
				}
				else
				{
					// WaitAny returns the index of a signalled handle, and that slot is
					// overwritten with the new worker's handle. The error flag is checked only
					// after a worker finishes, so no new worker starts once one has failed.
					int nextFreeHandle = WaitHandle.WaitAny(waitHandles);
					if (myHasErrors)
						break;
					waitHandles[nextFreeHandle] = dlg.BeginInvoke(
														aFacebookContext.OAuthAccessToken,
														post,
														aNotificationToken,
														serviceResponse,
														null,
														null).AsyncWaitHandle;
				}
			}

			//******* wait for all the AsyncWaitHandles to finish before we continue
			foreach (WaitHandle waitHandle in waitHandles)
			{
				// With fewer posts than slots, the trailing entries are still null and are
				// skipped.
				if (waitHandle != null)
					waitHandle.WaitOne();
			}

			// A failing worker has already copied its status, exception and error detail onto
			// serviceResponse, so that response is returned without posts.
			if (myHasErrors)
				return serviceResponse;

			// Reports the final comment total, then resolves posters, photos and, if asked,
			// coordinates in that order. GeoCoordinates reads FromUser.Location, so it runs after
			// RetrieveUserDetails has swapped in the fetched poster objects.
			aNotificationToken.UpdateProgressMessage(
				string.Format(
					Resources.FacebookCaptureProgress_ProgressUpdateMessage1,
					this.myPostsCount,
					this.myCommentsCount));

			// ********** Pull user details from Posts - default uses jsonfields of id, name
			if (!RetrieveUserDetails(
					 aFacebookContext.OAuthAccessToken,
					 posts.Data,
					 restClient,
					 serviceResponse,
					 aNotificationToken))
			{
				// The lookup failed or was cancelled; its status is already on serviceResponse.
				return serviceResponse;
			}

			// ***** Retrieve the PhotoLinks for the imageUrls in the reply
			if (!RetrievePhotos(
					 aFacebookContext.OAuthAccessToken,
					 posts.Data,
					 restClient,
					 serviceResponse,
					 aNotificationToken))
			{
				return serviceResponse;
			}

			// Geocoding runs only when the context asks for coordinates.
			if (aFacebookContext.IncludeCoordinate)
			{
				this.GeoCoordinates(posts.Data, aNotificationToken);
			}

			// Posts reach the response only when every step above finished without an early
			// return.
			serviceResponse.Posts.AddRange(posts.Data);
			return serviceResponse;
		}

		/// <summary>
		/// Default factory method: it returns a client on the Graph base that retries up to four
		/// times on closed connections, network errors, timeouts and FacebookRetryResultCondition
		/// results.
		/// </summary>
		public RestClient CreateClient()
		{
			var policy = new RetryPolicy
							{
								RetryCount = DEFAULT_RETRY_COUNT
							};
			policy.RetryOn(
				new ConnectionClosed(),
				new NetworkError(),
				new Hammock.Retries.Timeout(),
				new FacebookRetryResultCondition());
			var restClient = new RestClient
								 {
									 RetryPolicy = policy,
									 Authority = FACEBOOK_GRAPH_API
								 };
			return restClient;
		}

		/// <summary>
		/// Asks the Graph base for the object behind a URL. The path starts with "?", so the
		/// request goes to the base address itself, with id set to the URL and the metadata
		/// fragment asking for its type.
		/// </summary>
		public FacebookServiceResponse GetPageInfo(FacebookContext aFacebookContext, string url)
		{
			if (aFacebookContext == null)
			{
				throw new ArgumentNullException("aFacebookContext");
			}

			FacebookServiceResponse serviceResponse = new FacebookServiceResponse();

			RestClient restClient = this.myClientFactory.CreateClient();
			restClient.Authority = FACEBOOK_GRAPH_API;
			string fields = "?access_token=" + aFacebookContext.OAuthAccessToken + "&id=" + url + "&" + QUERY_OBJECT_TYPE;
			PageInfo facebookObject = Request<PageInfo>(fields, restClient, serviceResponse);
			// On failure pageInfo stays unset and the status is left on the response.
			if (facebookObject != null)
			{
				serviceResponse.pageInfo = facebookObject;
			}
			return serviceResponse;
		}

		/// <summary>
		/// Resolves the token's owner through /me; a failed request leaves loggedInUser unset with
		/// its status on the response.
		/// </summary>
		public FacebookServiceResponse GetLoggedUserId(string token)
		{
			FacebookServiceResponse serviceResponse = new FacebookServiceResponse();

			RestClient restClient = this.myClientFactory.CreateClient();
			restClient.Authority = FACEBOOK_GRAPH_API;
			string fields = "/me?access_token=" + token;
			LoggedInUser facebookObject = Request<LoggedInUser>(fields, restClient, serviceResponse);
			if (facebookObject != null)
			{
				serviceResponse.loggedInUser = facebookObject;
			}
			return serviceResponse;
		}

		/// <summary>
		/// Returns the first of the user's groups whose name occurs anywhere in title, using
		/// ordinal, case-sensitive Contains, or null when none matches or the request fails. For
		/// example, the title "Cats Club | Home" matches a group named "Cats Club". Only the one
		/// page that a single request returns is searched.
		/// </summary>
		public GroupInfo GetPublicGroupId(string token, string title)
		{
			FacebookServiceResponse serviceResponse = new FacebookServiceResponse();

			RestClient restClient = this.myClientFactory.CreateClient();
			restClient.Authority = FACEBOOK_GRAPH_API;
			string fields = "/me/groups?access_token=" + token;
			GroupList groups = Request<GroupList>(fields, restClient, serviceResponse);

			if (groups != null)
			{
				foreach (GroupInfo group in groups.listGroup)
				{
					if (title.Contains(group.groupName))
					{
						return group;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads one post's full_picture with its own client and a discarded response, so an album
		/// lookup failure never changes the caller's status; the method returns null on failure.
		/// </summary>
		private AlbumImage GetAlbumImage(string token, string postId)
		{
			FacebookServiceResponse serviceResponse = new FacebookServiceResponse();

			RestClient restClient = this.myClientFactory.CreateClient();
			restClient.Authority = FACEBOOK_GRAPH_API;
			string fields = "/" + postId + "/?fields=full_picture&access_token=" + token;
			AlbumImage facebookObject = Request<AlbumImage>(fields, restClient, serviceResponse);
			if (facebookObject != null)
			{
				return facebookObject;
			}
			return null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Attaches a downloaded photo to posts whose first attachment is a photo or an album.
		/// Photo ids are resolved in batches first, and each album post gets its own full_picture
		/// request. Photo posts with a target id take the batch result, and those without one use
		/// the unshimmed URL. The method returns false only when cancellation is pending, so failed
		/// lookups just leave Photo null.
		/// </summary>
		private bool RetrievePhotos(
			string anAccessToken,
			List<Post> aPostList,
			IRestClient aRestClient,
			FacebookServiceResponse aServiceResponse,
			INotificationToken aNotificationToken)
		{
			// Collects only photo posts that have a target id; these are the ids
			// RetrievePhotoLinks resolves in batches.
			string[] photoIdList = aPostList
				.Where(
					post => post.Attachments.Data[0].MediaType.Equals("photo", StringComparison.OrdinalIgnoreCase)
							&& !string.IsNullOrEmpty(post.Attachments.Data[0].Target.id))
				.Select(post => post.Attachments.Data[0].Target.id).ToArray();

			Dictionary<string, Photo> photoMap = RetrievePhotoLinks(anAccessToken, photoIdList, aRestClient, aServiceResponse);
			if (aNotificationToken.CancellationPending)
			{
				return false;
			}

			int photosRetrieved = 0;
			foreach (
				Post post in
					aPostList.Where(
						post =>
						post.Attachments.Data[0].MediaType.Equals("photo", StringComparison.OrdinalIgnoreCase)
						|| post.Attachments.Data[0].MediaType.Equals("album", StringComparison.OrdinalIgnoreCase)))
			{
				Photo photo = null;

				if (post.Attachments.Data[0].MediaType.Equals("album", StringComparison.OrdinalIgnoreCase))
				{
					// Album posts are looked up by post id rather than by target id, one request
					// each.
					AlbumImage facebookObject = GetAlbumImage(anAccessToken, post.Id);
					if (facebookObject != null && !string.IsNullOrEmpty(facebookObject.FullPicture))
					{
						post.Photo = new Photo{
							Id = facebookObject.Id,
							Source = facebookObject.FullPicture,
							LocalPath = myResourceProvider.RetrieveResource(new Uri(facebookObject.FullPicture), aNotificationToken)
						};
						photosRetrieved++;
					}
				}
				else
				{
					Attachment attachment = post.Attachments.Data[0];
					if (!string.IsNullOrEmpty(attachment.Target.id))
					{
						// if the photo isn't in the HashMap the photoId is invalid, so don't add it
						if (photoMap.ContainsKey(attachment.Target.id))
						{
							photo = photoMap[attachment.Target.id];
						}
					}
					else // this is where we usually end up with links and wall posts
					{

						photo = new Photo
							{
								Source = attachment.UrlUnshimmed
							};
					}

					if (photo != null && !string.IsNullOrEmpty(photo.Source))
					{
						// need to verify that this is a valid link before trying to get the resource
						try
						{
							// A malformed Source makes the Uri constructor throw
							// UriFormatException before any download starts, which leaves
							// post.Photo unset. RetrieveResource receives the notification token,
							// and cancellation is checked again after each attempt.
							photo.LocalPath = this.myResourceProvider.RetrieveResource(new Uri(photo.Source), aNotificationToken);
							post.Photo = photo;
							photosRetrieved++;
						}
						catch (UriFormatException)
						{
						}
						if (aNotificationToken.CancellationPending)
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Replaces the post's comments with every page from its comments edge. Each request asks
		/// for 500 comments with nested replies, and Next links are followed until one is missing
		/// or a page comes back empty. Returns false on cancellation or when another worker has
		/// failed; otherwise it returns true only if the response it was given still reads OK.
		/// </summary>
		private bool RetrieveComments(
			string anAccessToken,
			Post aPost,
			IRestClient aRestClient,
			FacebookServiceResponse aServiceResponse,
			INotificationToken aNotificationToken)
		{
			string path = string.Format(
				"{0}/{1}?{2}={3}&{4}={5}&{6}",
				aPost.Id,
				"comments",
				QUERY_LIMIT,
				500,
				QUERY_ACCESS_TOKEN,
				anAccessToken,
				"fields=id,from,message,created_time,like_count,user_likes,comments");

			// Cleared before the first page, so the comments that came with the feed are replaced
			// rather than appended to.
			aPost.Comments.Data = new List<Comment>();
			while (!string.IsNullOrEmpty(path))
			{
				ObjectList<Comment> objectList = Request<ObjectList<Comment>>(path, aRestClient, aServiceResponse);

				if (aNotificationToken.CancellationPending)
				{
					return false;
				}

				// An empty or failed page ends the loop; a failure's status is already on
				// aServiceResponse and decides the return value below.
				if (objectList == null || objectList.Data == null || objectList.Data.Count == 0)
				{
					break;
				}

				if (this.myHasErrors)
				{
					return false;
				}

				// The Next link is absolute; dropping the base and its slash leaves a relative
				// path. For example, a 30-character base drops the first 31 characters.
				path = (objectList.Paging != null && !string.IsNullOrEmpty(objectList.Paging.Next))
							? objectList.Paging.Next.Substring(FACEBOOK_GRAPH_API.Length + 1) :
							string.Empty;

				// Ids are rewritten before the comments are added, so every comment, nested ones
				// included, carries the post id prefix.
				UpdateCommentIdWithPostId(aPost, objectList);
				aPost.Comments.Data.AddRange(objectList.Data);

				// Interlocked.Add returns the new total, so each message shows a value that no
				// other worker's addition has half-applied.
				int newTotalComments = Interlocked.Add(ref myCommentsCount, objectList.Data.Count);

				aNotificationToken.UpdateProgressMessage(
					string.Format(
						Resources.FacebookCaptureProgress_ProgressUpdateMessage1,
						this.myPostsCount,
						newTotalComments));
			}
			aPost.Comments.Count = aPost.Comments.Data.Count;
			return aServiceResponse.StatusCode == HttpStatusCode.OK;
		}

		/// <summary>
		/// Geocodes the distinct poster locations in one call. It then sets Coordinate on each
		/// post's poster and, through UpdateLocationForComments, on commenters whose "city,country"
		/// key was matched.
		/// </summary>
		private void GeoCoordinates(List<Post> aPostList, INotificationToken aNotificationToken)
		{
			// created a list of distinct location string "City, Country"
			List<string> locationList = GetLocations(aPostList);
			if (!locationList.Any())
			{
				return;
			}

			Dictionary<string, GeoName> names = this.myGeoCoderService.GeoCodeLocations(locationList, aNotificationToken);

			// now we can run updates of the postList populate the coordinates and use them to update the posts and 
			// comment locations with the coordinates
			aPostList.ForEach(
				post =>
				{
					FacebookObject fromUser = post.FromUser;
					if (fromUser != null && fromUser.Location != null)
					{
						// Location is held as raw JSON and re-read through its string form; the
						// "city,country" key must be built the same way as in GetLocations, or
						// lookups miss.
						Location location = (Location)JsonConvert.DeserializeObject(fromUser.Location.ToString(), typeof(Location));
						string customPlaceName = location.ToString("city,country");
						if (names.ContainsKey(customPlaceName))
						{
							post.FromUser.Coordinate = names[customPlaceName];
						}
					}
					// Comments are updated even when the post's own poster has no location.
					UpdateLocationForComments(post.Comments, names);
				});
		}

		/// <summary>
		/// Signature used to run GetCommentsForSinglePost through BeginInvoke.
		/// </summary>
		private delegate bool GetCommentsForSinglePostDelegate(
			string anAccessToken,
			Post aPost,
			INotificationToken aNotificationToken,
			FacebookServiceResponse aServiceResponse);

		/// <summary>
		/// Worker body: it fetches one post's comments into the post with its own client and local
		/// response, then folds the first failure into the shared response. Posts whose feed entry
		/// listed no comments are not requested and count as success.
		/// </summary>
		private bool GetCommentsForSinglePost(
			string anAccessToken,
			Post aPost,
			INotificationToken aNotificationToken,
			FacebookServiceResponse aServiceResponse)
		{
			FacebookServiceResponse localServiceResponse = new FacebookServiceResponse();
			RestClient restClient = this.myClientFactory.CreateClient();
			bool retVal;

			try
			{
				List<Comment> comments = aPost.Comments == null ? null : aPost.Comments.Data;
				// The || calls RetrieveComments only when the feed already listed comments. For
				// example, a post with 0 comments returns true without a request.
				retVal = (comments == null || comments.Count == 0) || RetrieveComments(anAccessToken, aPost, restClient, localServiceResponse, aNotificationToken);
			}
			catch (Exception ex)
			{
				// Any exception becomes a 500 on the local response, so the finally block reports
				// it like a failed request.
				localServiceResponse.StatusCode = HttpStatusCode.InternalServerError;
				localServiceResponse.InnerException = ex;
				retVal = false;
			}
			finally
			{
				// The first failing worker sets the flag and copies its status, exception and
				// error detail; the lock keeps those three writes together.
				if (!myHasErrors && localServiceResponse.StatusCode != HttpStatusCode.OK)
				{
					myHasErrors = true;
					lock (aServiceResponse)
					{
						aServiceResponse.StatusCode = localServiceResponse.StatusCode;
						aServiceResponse.InnerException = localServiceResponse.InnerException;
						aServiceResponse.ErrorDetail = localServiceResponse.ErrorDetail;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Sets Coordinate on each commenter whose "city,country" key was geocoded, and recurses
		/// into that comment's replies.
		/// </summary>
		private static void UpdateLocationForComments(ObjectList<Comment> aComments, Dictionary<string, GeoName> aGeoNames)
		{
			if (aComments == null || aComments.Data == null)
			{
				return;
			}

			aComments.Data.ForEach(
				comment =>
				{
					FacebookObject fromUser = comment.FromUser;
					if (fromUser != null && fromUser.Location != null)
					{
						Location location = (Location)JsonConvert.DeserializeObject(fromUser.Location.ToString(), typeof(Location));

						string customPlaceName = location.ToString("city,country");
						if (aGeoNames.ContainsKey(customPlaceName))
						{
							fromUser.Coordinate = aGeoNames[customPlaceName];
						}
						UpdateLocationForComments(comment.Comments, aGeoNames);
					}
				});
		}

		/// <summary>
		/// Rewrites each comment id to the post id plus "_" and the last underscore-separated part,
		/// recursing into replies. For example, post 10_20 and comment 99_5 give 10_20_5; a comment
		/// id without an underscore, such as 5, also gives 10_20_5.
		/// </summary>
		private static void UpdateCommentIdWithPostId(Post aPost, ObjectList<Comment> aComments)
		{
			if (aComments == null || aComments.Data == null || aComments.Data.Count == 0)
			{
				return;
			}

			aComments.Data.ForEach(
				comment =>
				{
					string[] components = comment.Id.Split('_');
					comment.Id = aPost.Id + "_" + components.Last();
					UpdateCommentIdWithPostId(aPost, comment.Comments);
				});
		}

		/// <summary>
		/// Makes appropriate web requests to the server using the specified aRestClient, and if successful deserializes
		/// the returned JSON into a .NET object using JSON.NET libraries.
		/// </summary>
		/// <typeparam name="T">The type of object to expect in return</typeparam>
		/// <param name="aPath">Path to make the request to</param>
		/// <param name="aRestClient">The client to make the request</param>
		/// <param name="aServiceResponse">The response object to set HTTP codes etc. on</param>
		/// <returns>The deserialized object, or null if the request did not succeed.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We want to rethrow the inner exception along with the message so it can be caught in our own code properly.")]
		private static T Request<T>(string aPath, IRestClient aRestClient, FacebookServiceResponse aServiceResponse) where T : class
		{
			var request = new RestRequest { Path = aPath };

			T obj = null;
			using (RestResponse response = aRestClient.Request(request))
			{
				// A 200 response leaves the status untouched, so an earlier failure recorded on
				// the same response object stays recorded.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					//This is a hack to circumvent a weird behavior coming from Facebook.
					//Sometimes we get back "false" in the response body instead of the real "data".
					if (response.Content.Equals("false", StringComparison.OrdinalIgnoreCase) || response.Content.Equals("[]", StringComparison.OrdinalIgnoreCase))
					{
						// A 200 body of "false" or "[]" is reported as Unauthorized and yields
						// null.
						aServiceResponse.StatusCode = HttpStatusCode.Unauthorized;
					}

					else
					{
						try
						{
							// A body that is not valid JSON is recorded as PartialContent with the
							// parse exception, and obj stays null.
							obj = (T)JsonConvert.DeserializeObject(response.Content, typeof(T));
						}
						catch (JsonReaderException ex)
						{
							aServiceResponse.StatusCode = HttpStatusCode.PartialContent;
							aServiceResponse.InnerException = ex;
						}
					}
				}
				else
				{
					// For a non-200 reply the body is parsed as an Error when possible; a non-JSON
					// body leaves ErrorDetail null, and the status and transport exception are
					// copied over either way.
					Error error = null;
					if (!string.IsNullOrEmpty(response.Content))
					{
						try
						{
							error = (Error)JsonConvert.DeserializeObject(response.Content, typeof(Error));
						}
						catch (JsonReaderException)
						{
						}
					}
					aServiceResponse.ErrorDetail = error != null ? error.ErrorDetail : null;
					aServiceResponse.StatusCode = response.StatusCode;
					aServiceResponse.InnerException = response.InnerException;
				}
			}
			return obj;
		}

		/// <summary>
		/// Replaces every post and comment FromUser with full user, page or other info. Distinct
		/// poster ids are gathered and classified by object type in batches of 50. Each class is
		/// then fetched with its own field list into one id map, which is applied to posts and
		/// comments recursively. Returns false when any batch fails or cancellation is pending, and
		/// in that case no FromUser is changed.
		/// </summary>
		private static bool RetrieveUserDetails(string anAccessToken,
			List<Post> aPostList,
			IRestClient aRestClient,
			FacebookServiceResponse aServiceResponse,
			INotificationToken aNotificationToken)
		{
			// gather postids into a hashset - which will remove duplicates
			HashSet<string> posterIdSet = new HashSet<string>();
			aPostList.ForEach(
				post =>
				{
					if (post.FromUser == null)
					{
						return;
					}

					// get the fromUser Id for the post
					string postFromUserId = post.FromUser.Id;
					if (!posterIdSet.Contains(postFromUserId))
					{
						posterIdSet.Add(postFromUserId);
					}

					// populate the hashtable for the comments
					PopulateUserIdHashSet(post.Comments, posterIdSet);
				});

			// Lets create three HashSets to store the different Ids
			HashSet<string> userIdSet = new HashSet<string>();
			HashSet<string> pageIdSet = new HashSet<string>();
			HashSet<string> otherIdSet = new HashSet<string>();

			// first separate the postId list into page and non-page lists - using the HashMap to hold the retrieved data
			if (!SortPosterTypes(anAccessToken, posterIdSet, aRestClient, aServiceResponse, aNotificationToken, userIdSet, pageIdSet, otherIdSet))
			{
				return false;
			}

			// setup the posterInfo containers
			Dictionary<string, FacebookObject> posterInfoMap = new Dictionary<string, FacebookObject>();

			// Next get the UserInfo / PageInfo / OtherInfo to populate the FromUser objects
			if (!GetPosterInfo(
					 anAccessToken,
					 PosterTypeInfo.UserJsonFields,
					 userIdSet,
					 aRestClient,
					 aServiceResponse,
					 aNotificationToken,
					 posterInfoMap))
			{
				return false;
			}

			if (!GetPosterInfo(
					anAccessToken,
					PosterTypeInfo.PageJsonFields,
					pageIdSet,
					aRestClient,
					aServiceResponse,
					aNotificationToken,
					posterInfoMap))
			{
				return false;
			}

			if (!GetPosterInfo(
					anAccessToken,
					PosterTypeInfo.OtherJsonFields,
					otherIdSet,
					aRestClient,
					aServiceResponse,
					aNotificationToken,
					posterInfoMap))
			{
				return false;
			}

			// Finally loop through the postList and update the FromUser with the results from the HashMap and update comments with results from the HashMap
			aPostList.ForEach(
				post =>
				{
					if (post.FromUser == null)
					{
						return;
					}
					string userId = post.FromUser.Id;

					// Ids the server did not return keep their original FromUser object.
					if (posterInfoMap.ContainsKey(userId))
					{
						post.FromUser = posterInfoMap[userId];
					}
					UpdateFromUserForEachComment(post.Comments, posterInfoMap);
				});
			return true;
		}

		/// <summary>
		/// Classifies poster ids by metadata type, sending up to 50 comma-joined ids per request to
		/// the base address. For example, 120 ids make requests of 50, 50 and 20. It stops with
		/// false on the first failed batch or on cancellation.
		/// </summary>
		private static bool SortPosterTypes(
			string anAccessToken,
			HashSet<string> aPosterIdSet,
			IRestClient aRestClient,
			FacebookServiceResponse aServiceResponse,
			INotificationToken aNotificationToken,
			HashSet<string> anUserIdSet,
			HashSet<string> aPageIdSet,
			HashSet<string> anOtherIdSet)
		{
			string path = string.Format("?{0}={1}&{2}&{3}=", QUERY_ACCESS_TOKEN, anAccessToken, QUERY_OBJECT_TYPE, QUERY_IDS);

			// FB limits this number to 50
			var idList = new List<string>(50);

			foreach (string postId in aPosterIdSet)
			{
				idList.Add(postId);

				// A full batch is sent as soon as it reaches 50; the remainder is sent after the
				// loop.
				if (idList.Count >= 50)
				{
					string theUserUrl = path + string.Join(",", idList.ToArray());
					var postTypeInfoMap = Request<Dictionary<string, PosterTypeInfo>>(theUserUrl, aRestClient, aServiceResponse);
					if (postTypeInfoMap == null || aNotificationToken.CancellationPending)
					{
						return false;
					}
					PopulateHashTables(anUserIdSet, aPageIdSet, anOtherIdSet, postTypeInfoMap);
					idList.Clear();
				}
			}

			// requests the remaining last segment of the posterIdSet
			if (idList.Count > 0)
			{
				string theUserUrl = path + string.Join(",", idList.ToArray());
				var postTypeInfoMap = Request<Dictionary<string, PosterTypeInfo>>(theUserUrl, aRestClient, aServiceResponse);
				if (postTypeInfoMap == null || aNotificationToken.CancellationPending)
				{
					return false;
				}
				PopulateHashTables(anUserIdSet, aPageIdSet, anOtherIdSet, postTypeInfoMap);

			}
			return true;
		}

		/// <summary>
		/// Types "user" and "page" are matched exactly and case-sensitively; every other type goes
		/// to the other set.
		/// </summary>
		private static void PopulateHashTables(HashSet<string> anUserIdSet,
			HashSet<string> aPageIdSet,
			HashSet<string> anOtherIdSet,
			Dictionary<string, PosterTypeInfo> aPostTypeInfoMap)
		{
			foreach (KeyValuePair<string, PosterTypeInfo> entry in aPostTypeInfoMap)
			{
				if (entry.Value.PosterType.Type.Equals("user"))
				{
					anUserIdSet.Add(entry.Key);
				}
				else if (entry.Value.PosterType.Type.Equals("page"))
				{
					aPageIdSet.Add(entry.Key);
				}
				else
				{
					anOtherIdSet.Add(entry.Key);
				}
			}
		}

		/// <summary>
		/// Recurses through replies even when a comment's poster is not in the map, but a comment
		/// with no FromUser stops the descent into its replies.
		/// </summary>
		private static void UpdateFromUserForEachComment(ObjectList<Comment> aComments,
														 Dictionary<string, FacebookObject> aUserMap)
		{
			if (aComments == null || aComments.Data == null || aComments.Data.Count == 0)
			{
				return;
			}

			aComments.Data.ForEach(
				comment =>
					{
						if (comment.FromUser == null)
						{
							return;
						}

						// replace the FromUser with data from the HashMap
						string userId = comment.FromUser.Id;
						if (aUserMap.ContainsKey(userId))
						{
							comment.FromUser = aUserMap[userId];
						}

						UpdateFromUserForEachComment(comment.Comments, aUserMap);
					});
		}

		/// <summary>
		/// Collects commenter ids recursively into the shared set; a comment with no FromUser is
		/// skipped along with its replies.
		/// </summary>
		private static void PopulateUserIdHashSet(ObjectList<Comment> aComments, HashSet<string> aUserIdHashSet)
		{
			if (aComments == null || aComments.Data == null || aComments.Data.Count == 0)
			{
				return;
			}

			aComments.Data.ForEach(
				comment =>
					{
						if (comment.FromUser == null)
						{
							return;
						}

						string userId = comment.FromUser.Id;
						if (!aUserIdHashSet.Contains(userId))
						{
							aUserIdHashSet.Add(userId);
						}

						PopulateUserIdHashSet(comment.Comments, aUserIdHashSet);
					});
		}

		/// <summary>
		/// Fetches aRetrievingFields for the ids in batches of 50 and stores each result by id,
		/// with later entries overwriting earlier ones. An empty set sends no request and returns
		/// true.
		/// </summary>
		private static bool GetPosterInfo(
			string anAccessToken,
			string aRetrievingFields,
			ICollection<string> aPosterIdSet,
			IRestClient aRestClient,
			FacebookServiceResponse aServiceResponse,
			INotificationToken aNotificationToken,
			Dictionary<string, FacebookObject> anObjectInfoDictionary)
		{
			string path = string.Format("?{0}={1}&{2}={3}&{4}=", QUERY_ACCESS_TOKEN, anAccessToken, QUERY_FIELDS, aRetrievingFields, QUERY_IDS);

			// FB limits this number to 50
			var idList = new List<string>(50);

			foreach (string posterId in aPosterIdSet)
			{
				idList.Add(posterId);

				if (idList.Count >= 50)
				{
					string theUserUrl = path + string.Join(",", idList.ToArray());
					var posterInfoMap = Request<Dictionary<string, FacebookObject>>(theUserUrl, aRestClient, aServiceResponse);
					if (posterInfoMap == null || aNotificationToken.CancellationPending)
					{
						return false;
					}
					foreach (KeyValuePair<string, FacebookObject> entry in posterInfoMap)
					{
						anObjectInfoDictionary[entry.Key] = entry.Value;
					}
					idList.Clear();
				}
			}

			// requests the remaining last segment of the posterIdSet
			if (idList.Count > 0)
			{
				string theUserUrl = path + string.Join(",", idList.ToArray());
				var posterInfoMap = Request<Dictionary<string, FacebookObject>>(theUserUrl, aRestClient, aServiceResponse);
				if (posterInfoMap == null || aNotificationToken.CancellationPending)
				{
					return false;
				}
				foreach (KeyValuePair<string, FacebookObject> entry in posterInfoMap)
				{
					anObjectInfoDictionary[entry.Key] = entry.Value;
				}
			}
			return true;
		}

		/// <summary>
		/// Resolves photo ids in batches of 25; a batch is sent when it reaches 25 or at the last
		/// id. For example, 30 ids send 25 and then 5. A failed batch returns what was collected so
		/// far and leaves its status on aServiceResponse, and an empty array sends nothing.
		/// </summary>
		private static Dictionary<string, Photo> RetrievePhotoLinks(
			string anAccessToken,
			string[] aPhotoIdList,
			IRestClient aRestClient,
			FacebookServiceResponse aServiceResponse)
		{
			string path = string.Format(
				"?{0}={1}&{2}={3}&{4}=",
				QUERY_ACCESS_TOKEN,
				anAccessToken,
				QUERY_FIELDS,
				Photo.JsonFields,
				QUERY_IDS);
			var photoMap = new Dictionary<string, Photo>();
			var photoIdList = new List<string>(25);
			for (int i = 0; i < aPhotoIdList.Length; i++)
			{
				photoIdList.Add(aPhotoIdList[i]);
				if (photoIdList.Count >= 25 || i >= aPhotoIdList.Length - 1)
				{
					var results =
						Request<Dictionary<string, Photo>>(path + string.Join(",", photoIdList.ToArray()), aRestClient, aServiceResponse);
					if (results == null)
					{
						return photoMap;
					}
					foreach (KeyValuePair<string, Photo> pair in results)
					{
						photoMap[pair.Key] = pair.Value;
					}
					photoIdList.Clear();
				}
			}
			return photoMap;
		}

		/// <summary>
		/// Builds distinct "city,country" strings, in first-seen order, from each post's poster and
		/// its top-level commenters; nested replies are not visited here.
		/// </summary>
		private static List<string> GetLocations(IEnumerable<Post> aPostList)
		{
			var locationList = new List<string>();
			foreach (Post post in aPostList)
			{
				if (post.FromUser != null && post.FromUser.Location != null)
				{
					var location = (Location)JsonConvert.DeserializeObject(post.FromUser.Location.ToString(), typeof(Location));
					string customPlaceName = location.ToString("city,country");
					if (!locationList.Contains(customPlaceName))
					{
						locationList.Add(customPlaceName);
					}
				}

				if (post.Comments == null || post.Comments.Data == null)
				{
					continue;
				}

				foreach (Comment comment in post.Comments.Data)
				{
					if (comment.FromUser == null || comment.FromUser.Location == null)
					{
						continue;
					}

					var location = (Location)JsonConvert.DeserializeObject(comment.FromUser.Location.ToString(), typeof(Location));
					string customPlaceName = location.ToString("city,country");
					if (!locationList.Contains(customPlaceName))
					{
						locationList.Add(customPlaceName);
					}
				}
			}
			return locationList;
		}

		#endregion

	}
}
