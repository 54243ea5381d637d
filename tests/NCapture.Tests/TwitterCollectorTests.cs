/*
 * Captures tweets from a user timeline and from a search page, with and without retweets. Each
 * capture reads the package's rows keyed by column name. The class shares one SignInByRedirect, so
 * its Count totals the sign-ins over all captures in a test. Remember stores credentials before a
 * capture to set up the revoked-token and rate-limit cases. Every capture writes to a new folder,
 * so exactly one package is found, or none when the capture failed.
 */
namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Twitter;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Properties;

	/// <summary>
	/// Tweets as a dataset and the Twitter sign-in, through the NCapture dialog's controller and the
	/// Twitter collectors it offers, against the web services stand-in started here (NCAPTURE_SERVICE_URL, TWITTER_API_URL).
	/// </summary>
	[Collection("LocalServices")]
	public class TwitterCollectorTests : AddOnTestHost
	{
		/// <summary>
		/// Each page opens with this HTML; its screenName matches the user name Remember stores
		/// credentials under.
		/// </summary>
		private const string aSignedInPage = "<html><head><title>Twitter</title></head><body><script>{\"screenName\":\"alicewalker\"}</script></body></html>";

		private readonly SignInByRedirect aSignIn = new SignInByRedirect();

		public TwitterCollectorTests()
		{
			// Services run and the licence counts as accepted, so OnShow never shows the licence
			// step.
			StartServices();
			LicenseAcceptedBefore();
		}

		[Fact]
		public void UserTimelineOverTwoPagesWithAndWithoutRetweets()
		{
			List<Dictionary<string, string>> aRows = Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER_WITH_RETWEETS);

			// Rows come newest first across both pages of results.
			Assert.Equal(new[] { "2005", "2003", "2001" }, aRows.Select(r => r[Resources.TwitterDataSet_Column_TweetID]));
			// In a retweet row, Username is the original author and RetweetedBy is the account
			// whose timeline was captured.
			Dictionary<string, string> aRetweet = aRows[1];
			Assert.Equal(Resources.TwitterDataSet_TweetType_Retweet, aRetweet[Resources.TwitterDataSet_Column_TweetType]);
			Assert.Equal("alicewalker", aRetweet[Resources.TwitterDataSet_Column_Username]);
			Assert.Equal("riversidelib", aRetweet[Resources.TwitterDataSet_Column_RetweetedBy]);
			Assert.Equal("Just finished a great book from @riversidelib #reading", aRetweet[Resources.TwitterDataSet_Column_Tweet]);
			Assert.Equal("reading", aRetweet[Resources.TwitterDataSet_Column_Hashtags]);
			Assert.Equal("riversidelib", aRetweet[Resources.TwitterDataSet_Column_Mentions]);
			Assert.Equal("kids library", aRows[2][Resources.TwitterDataSet_Column_Hashtags]);
			// Times are written in UTC with a trailing Z.
			Assert.Equal("2019-05-01 09:00:00Z", aRows[2][Resources.TwitterDataSet_Column_Time]);

			// Without retweets, 2003 drops out. A single sign-in over both captures shows that the
			// second one reused the credentials kept by the first.
			aRows = Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER);

			Assert.Equal(new[] { "2005", "2001" }, aRows.Select(r => r[Resources.TwitterDataSet_Column_TweetID]));
			Assert.Equal(1, aSignIn.Count);
		}

		[Fact]
		public void SearchPageGivesTheSearchResults()
		{
			var aView = new ScriptedView();
			List<Dictionary<string, string>> aRows = Capture("https://twitter.com/search?q=%23library&src=typed_query", TwitterDataCollector.IDENTIFIER_TWITTER_WITH_RETWEETS, aView);
			Assert.True(aRows != null, aView.Message);

			// On a search page, the collector without retweets is not offered.
			Assert.DoesNotContain(aView.Offered, c => c.Identifier == TwitterDataCollector.IDENTIFIER_TWITTER);
			Assert.Equal(new[] { "2007", "2006", "2005", "2001" }, aRows.Select(r => r[Resources.TwitterDataSet_Column_TweetID]));
		}

		[Fact]
		public void RevokedTokenLeadsToSigningInAgain()
		{
			// A revoked token stored beforehand gets one sign-in; the new token then replaces it
			// in storage.
			Remember("1002-revokedAlice", "revoked-token-secret");

			List<Dictionary<string, string>> aRows = Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER);

			Assert.Equal(2, aRows.Count);
			Assert.Equal(1, aSignIn.Count);
			// Load reads the saved file again, so the check sees what the capture stored.
			LocalServices.Instance.CredentialStorageService.Load();
			Assert.NotEqual("1002-revokedAlice", LocalServices.Instance.CredentialStorageService.GetCredentials(TwitterAuthenticationService.TWITTER_SERVICE_GUID, "alicewalker").OAuthToken);
		}

		[Fact]
		public void RateLimitReachesTheUsersMessage()
		{
			// The first capture with this token succeeds; only the second one meets the rate
			// limit.
			Remember("1002-limitedAlice", "limited-token-secret");
			Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER);

			var aView = new ScriptedView();
			// The rate-limited capture saves no package, so Capture returns null.
			Assert.Null(Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER, aView));

			Assert.Equal(Resources.ErrorDialog_TwitterReachRateLimit, aView.Message);
			// A rate limit does not trigger a sign-in, unlike a revoked token.
			Assert.Equal(0, aSignIn.Count);
		}

		private static void Remember(string aToken, string aSecret)
		{
			// An expiry of DateTime.MaxValue keeps these credentials from expiring.
			LocalServices.Instance.CredentialStorageService.AddCredentials(new Credentials(TwitterAuthenticationService.TWITTER_SERVICE_GUID, "alicewalker", aToken, aSecret, DateTime.MaxValue));
			LocalServices.Instance.CredentialStorageService.Save();
		}

		private List<Dictionary<string, string>> Capture(string aUrl, string aCollector)
		{
			var aView = new ScriptedView();
			List<Dictionary<string, string>> aRows = Capture(aUrl, aCollector, aView);
			// The dialog's message becomes the failure text when no package was saved.
			Assert.True(aRows != null, aView.Message);
			return aRows;
		}

		/// <summary>
		/// Clicks the toolbar button on the page, captures with the collector into the chosen folder and reads the dataset's rows (null when nothing was saved).
		/// </summary>
		private List<Dictionary<string, string>> Capture(string aUrl, string aCollector, ScriptedView aView)
		{
			// A fresh folder per capture lets tests that capture twice find only this capture's
			// package.
			string aFolder = Directory.CreateDirectory(Path.Combine(aRoot, Guid.NewGuid().ToString("N"))).FullName;
			aView.OnShow = () =>
			{
				aView.DataProperties.OutputPath = aFolder;
				aView.Choose(c => c.Identifier == aCollector);
				aView.Capture();
			};
			aView.OpenOn(aUrl, aSignedInPage, "Twitter", aSignIn);
			Assert.True(aView.Done.WaitOne(TimeSpan.FromSeconds(60)));

			// Null when nothing was saved; SingleOrDefault throws if there is more than one
			// package.
			string aPackage = Directory.GetFiles(aFolder, "*.nvcx").SingleOrDefault();
			if (aPackage == null)
			{
				return null;
			}

			using (var aReader = new Package(aPackage))
			{
				return aReader.Rows("name");
			}
		}
	}
}
