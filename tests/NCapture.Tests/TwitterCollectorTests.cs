namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Net;
	using System.Threading;
	using System.Xml.Linq;
	using WebServices;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Twitter;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.DOM;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.Properties;

	/// <summary>
	/// Tweets as a dataset (N7) and the Twitter sign-in (N9), through the NCapture dialog's controller and the
	/// Twitter collectors it offers, against the web services stand-in started here (NCAPTURE_SERVICE_URL, TWITTER_API_URL).
	/// </summary>
	[Collection("LocalServices")]
	public class TwitterCollectorTests : IDisposable
	{
		private const string aSignedInPage = "<html><head><title>Twitter</title></head><body><script>{\"screenName\":\"alicewalker\"}</script></body></html>";

		private readonly string aRoot = Path.Combine(Path.GetTempPath(), "ncapture-" + Guid.NewGuid().ToString("N"));

		private readonly WebServicesHost aHost = WebServicesHost.Start();

		private readonly SignInByRedirect aSignIn = new SignInByRedirect();

		public TwitterCollectorTests()
		{
			Directory.CreateDirectory(aRoot);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", aRoot);
			Environment.SetEnvironmentVariable("NCAPTURE_SERVICE_URL", aHost.BaseUrl + "ncapture/");
			Environment.SetEnvironmentVariable("TWITTER_API_URL", aHost.BaseUrl + "twitter");
			LocalServices.Instance.Reset();
			LocalServices.Instance.SettingsStorageService.EndUserLicenseAgreementVersion = WebDataController.END_USER_LICENSE_AGREEMENT_VERSION;
			LocalServices.Instance.SettingsStorageService.Save();
		}

		public void Dispose()
		{
			aHost.Dispose();
			foreach (string aVariable in new[] { "XDG_CONFIG_HOME", "NCAPTURE_SERVICE_URL", "TWITTER_API_URL" })
			{
				Environment.SetEnvironmentVariable(aVariable, null);
			}

			LocalServices.Instance.Reset();
			Directory.Delete(aRoot, true);
		}

		[Fact]
		public void UserTimelineOverTwoPagesWithAndWithoutRetweets()
		{
			List<XElement> aRows = Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER_WITH_RETWEETS);

			Assert.Equal(new[] { "2005", "2003", "2001" }, aRows.Select(r => Value(r, Resources.TwitterDataSet_Column_TweetID)));
			XElement aRetweet = aRows[1];
			Assert.Equal(Resources.TwitterDataSet_TweetType_Retweet, Value(aRetweet, Resources.TwitterDataSet_Column_TweetType));
			Assert.Equal("alicewalker", Value(aRetweet, Resources.TwitterDataSet_Column_Username));
			Assert.Equal("riversidelib", Value(aRetweet, Resources.TwitterDataSet_Column_RetweetedBy));
			Assert.Equal("Just finished a great book from @riversidelib #reading", Value(aRetweet, Resources.TwitterDataSet_Column_Tweet));
			Assert.Equal("reading", Value(aRetweet, Resources.TwitterDataSet_Column_Hashtags));
			Assert.Equal("riversidelib", Value(aRetweet, Resources.TwitterDataSet_Column_Mentions));
			Assert.Equal("kids library", Value(aRows[2], Resources.TwitterDataSet_Column_Hashtags));
			Assert.Equal("2019-05-01 09:00:00Z", Value(aRows[2], Resources.TwitterDataSet_Column_Time));

			aRows = Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER);

			Assert.Equal(new[] { "2005", "2001" }, aRows.Select(r => Value(r, Resources.TwitterDataSet_Column_TweetID)));
			Assert.Equal(1, aSignIn.Count);
		}

		[Fact]
		public void SearchPageGivesTheSearchResults()
		{
			var aView = new ScriptedView(TwitterDataCollector.IDENTIFIER_TWITTER_WITH_RETWEETS);
			List<XElement> aRows = Capture("https://twitter.com/search?q=%23library&src=typed_query", aView);
			Assert.True(aRows != null, aView.Message);

			Assert.DoesNotContain(aView.Offered, c => c.Identifier == TwitterDataCollector.IDENTIFIER_TWITTER);
			Assert.Equal(new[] { "2007", "2006", "2005", "2001" }, aRows.Select(r => Value(r, Resources.TwitterDataSet_Column_TweetID)));
		}

		[Fact]
		public void RevokedTokenLeadsToSigningInAgain()
		{
			Remember("1002-revokedAlice", "revoked-token-secret");

			List<XElement> aRows = Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER);

			Assert.Equal(2, aRows.Count);
			Assert.Equal(1, aSignIn.Count);
			LocalServices.Instance.CredentialStorageService.Load();
			Assert.NotEqual("1002-revokedAlice", LocalServices.Instance.CredentialStorageService.GetCredentials(TwitterAuthenticationService.TWITTER_SERVICE_GUID, "alicewalker").OAuthToken);
		}

		[Fact]
		public void RateLimitReachesTheUsersMessage()
		{
			Remember("1002-limitedAlice", "limited-token-secret");
			Capture("https://twitter.com/riversidelib", TwitterDataCollector.IDENTIFIER_TWITTER);

			var aView = new ScriptedView(TwitterDataCollector.IDENTIFIER_TWITTER);
			Assert.Null(Capture("https://twitter.com/riversidelib", aView));

			Assert.Equal(Resources.ErrorDialog_TwitterReachRateLimit, aView.Message);
			Assert.Equal(0, aSignIn.Count);
		}

		private static void Remember(string aToken, string aSecret)
		{
			LocalServices.Instance.CredentialStorageService.AddCredentials(new Credentials(TwitterAuthenticationService.TWITTER_SERVICE_GUID, "alicewalker", aToken, aSecret, DateTime.MaxValue));
			LocalServices.Instance.CredentialStorageService.Save();
		}

		private List<XElement> Capture(string aUrl, string aCollector)
		{
			var aView = new ScriptedView(aCollector);
			List<XElement> aRows = Capture(aUrl, aView);
			Assert.True(aRows != null, aView.Message);
			return aRows;
		}

		/// <summary>
		/// Clicks the toolbar button on the page, captures with the collector into the chosen folder and reads the dataset's rows (null when nothing was saved).
		/// </summary>
		private List<XElement> Capture(string aUrl, ScriptedView aView)
		{
			string aFolder = Directory.CreateDirectory(Path.Combine(aRoot, Guid.NewGuid().ToString("N"))).FullName;
			aView.Folder = aFolder;
			var aContext = new BrowserContext(new Uri(aUrl), null, null, new NcHtmlDocument(aSignedInPage, "Twitter"), "HTML Document");
			new WebDataController(aView, aSignIn).Execute(aContext, null);
			Assert.True(aView.Done.WaitOne(TimeSpan.FromSeconds(60)));

			string aPackage = Directory.GetFiles(aFolder, "*.nvcx").SingleOrDefault();
			if (aPackage == null)
			{
				return null;
			}

			using (var anArchive = new ZipArchive(File.OpenRead(aPackage)))
			{
				return XDocument.Load(anArchive.GetEntry("dataset.xml").Open()).Descendants("row").ToList();
			}
		}

		private static string Value(XElement aRow, string aColumn)
		{
			int anIndex = Array.IndexOf(aRow.Document.Descendants("column").Select(c => (string)c.Attribute("name")).ToArray(), aColumn);
			return aRow.Elements("value").ElementAt(anIndex).Value;
		}

		/// <summary>
		/// The user's sign-in step as the stand-in plays it: its authorize page redirects at once to the callback.
		/// </summary>
		private class SignInByRedirect : IAuthenticationProvider
		{
			public int Count;

			public AuthenticationResponse Authenticate(AuthenticationRequest aRequest)
			{
				Count++;
				var aWebRequest = (HttpWebRequest)WebRequest.Create(aRequest.AuthenticationPageUrl);
				aWebRequest.AllowAutoRedirect = false;
				using (var aResponse = (HttpWebResponse)aWebRequest.GetResponse())
				{
					var aFinalUrl = new Uri(aResponse.Headers[HttpResponseHeader.Location]);
					return new AuthenticationResponse(aRequest.GetStage(aFinalUrl) == AuthenticationStage.Complete, aFinalUrl);
				}
			}
		}

		/// <summary>
		/// Plays the user on the NCapture dialog: chooses the collector and the folder, captures, and waits for the outcome.
		/// </summary>
		private class ScriptedView : IWebDataCollectorView
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public readonly string Collector;
			public string Folder;
			public List<IDataCollector> Offered;
			public string Message;

			public ScriptedView(string aCollector)
			{
				Collector = aCollector;
			}

			public event RunningCollectionCancelledDelegate OnRunningCollectionCancelled;
			public event CaptureDataDelegate OnCaptureData;
			public event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;
			public event CaptureCanceledDelegate OnCaptureCancelled;

			public IEnumerable<IDataCollector> Collectors { set { Offered = value.ToList(); } }
			public IDataCollector SelectedCollector { get { return DataProperties.SelectedCollector; } }
			public CapturedDataProperties DataProperties { get; set; }
			public bool HasAgreeToEndUserLicense { get; set; }

			public void ShowAsModal()
			{
				DataProperties.OutputPath = Folder;
				DataProperties.SelectedCollector = Offered.Single(c => c.Identifier == Collector);
				OnCaptureData();
			}

			public void CloseForm() { Done.Set(); }
			public void DisplayErrorMessage(string anErrorMessage) { Message = anErrorMessage; Done.Set(); }
			public void DisplayInfoMessage(string aMessage) { Message = aMessage; Done.Set(); }
			public bool DisplayUpdateAvailable(string aMessage, string anUpdateUrl) { return false; }
			public void BringFormToFront() { }
			public void ShowProgress() { }
			public void HideProgress() { }
			public void UpdateProgressMessage1(string aMessage) { }
			public void UpdateProgressMessage2(string aMessage) { }
			public int GetScreenDpi() { return 96; }
		}
	}
}
