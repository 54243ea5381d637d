namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Net;
	using System.Threading;
	using System.Xml.Linq;
	using WebServices;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Facebook;
	using ZENMEREX.NCapture.IE.Extension.Collector.Twitter;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.DOM;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.GeoCoder;

	/// <summary>
	/// N8: "include coordinates" ticked in the NCapture dialog geocodes the posters' and tweeters' places into the dataset
	/// (through WebDataController, the collectors, the proxies and GeoCoderService against the stand-in's gazetteer).
	/// </summary>
	[Collection("LocalServices")]
	public class GeoCoderTests : IDisposable
	{
		private const string LONDON = "51.50853, -0.12574";

		private const string MELBOURNE = "-37.814, 144.96332";

		private static readonly string[] SETTINGS = { "HOME", "XDG_CONFIG_HOME", "NCAPTURE_SERVICE_URL", "FACEBOOK_GRAPH_URL", "FACEBOOK_WWW_URL", "TWITTER_API_URL", "GEOCODER_URL" };

		private readonly string aRoot = Path.Combine(Path.GetTempPath(), "geocoder-" + Guid.NewGuid().ToString("N"));

		private readonly string[] aPreviousSettings = SETTINGS.Select(Environment.GetEnvironmentVariable).ToArray();

		private readonly WebServicesHost aHost = WebServicesHost.Start();

		public GeoCoderTests()
		{
			Directory.CreateDirectory(Path.Combine(aRoot, "out"));
			string[] aValues = { aRoot, aRoot, "ncapture/", "graph/v3.3", "facebook", "twitter", "geocode" };
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				Environment.SetEnvironmentVariable(SETTINGS[i], i < 2 ? aValues[i] : aHost.BaseUrl + aValues[i]);
			}

			LocalServices.Instance.Reset();
			LocalServices.Instance.SettingsStorageService.EndUserLicenseAgreementVersion = WebDataController.END_USER_LICENSE_AGREEMENT_VERSION;
			LocalServices.Instance.SettingsStorageService.Save();
		}

		public void Dispose()
		{
			aHost.Dispose();
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				Environment.SetEnvironmentVariable(SETTINGS[i], aPreviousSettings[i]);
			}

			LocalServices.Instance.Reset();
			Directory.Delete(aRoot, true);
		}

		[Fact]
		public void FacebookWallGetsCoordinatesForKnownPlacesOnlyAndTheChoiceIsRemembered()
		{
			Assert.Equal(
				new[] { "Alice Walker=" + LONDON, "Bruno Costa=38.71667, -9.13333", "Chen Wei=", "Riverside Library=" + MELBOURNE },
				Capture("https://www.facebook.com/RiversideLibrary/", c => c is FacebookDataCollector));

			LocalServices.Instance.SettingsStorageService.Load();
			Assert.True(LocalServices.Instance.SettingsStorageService.IncludeCoordinate);
		}

		[Fact]
		public void TweetsGetCoordinatesForKnownPlacesOnly()
		{
			Assert.Equal(
				new[] { "chenwei=", "riversidelib=" + MELBOURNE },
				Capture("https://twitter.com/search?q=%23library", c => c.Identifier == TwitterDataCollector.IDENTIFIER_TWITTER_WITH_RETWEETS));
		}

		[Fact]
		public void CancelStopsTheLookUps()
		{
			var aWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			var aGeoCoder = new GeoCoderService();
			Assert.Equal(LONDON, aGeoCoder.GeoCodeLocations(new[] { "London" }, new NotificationToken(aWorker))["London"].ToString());

			aWorker.CancelAsync();

			Assert.Empty(aGeoCoder.GeoCodeLocations(new[] { "London" }, new NotificationToken(aWorker)));
		}

		/// <summary>
		/// The toolbar click on the page, the user ticking "include coordinates" and capturing with the chosen collector;
		/// gives each poster's (or commenter's) distinct "name=coordinates" in the dataset.
		/// </summary>
		private List<string> Capture(string aUrl, Func<IDataCollector, bool> aCollector)
		{
			SynchronizationContext.SetSynchronizationContext(null);
			var aView = new CoordinatesView { Choose = aCollector, OutputPath = Path.Combine(aRoot, "out") };
			var aPage = new NcHtmlDocument("<html><body><script>{\"screenName\":\"alicewalker\"}</script></body></html>", "Page");
			new WebDataController(aView, new SignInByRedirect()).Execute(new BrowserContext(new Uri(aUrl), new ResourceProvider(null), null, aPage, "HTML Document"), null);
			Assert.True(aView.Done.WaitOne(TimeSpan.FromMinutes(1)));
			Assert.Null(aView.Message);

			using (var anArchive = new ZipArchive(File.OpenRead(Directory.GetFiles(aView.OutputPath, "*.nvcx").Single())))
			{
				XElement aDataset = XDocument.Load(anArchive.GetEntry("dataset.xml").Open()).Root;
				List<string> aColumns = aDataset.Element("columns").Elements().Select(c => (string)c.Attribute("identifier")).ToList();
				Func<List<string>, string, string> aValue = (aRow, aColumn) => aColumns.Contains(aColumn) ? aRow[aColumns.IndexOf(aColumn)] : string.Empty;
				return aDataset.Element("rows").Elements().Select(r => r.Elements().Select(v => v.Value).ToList())
					.Select(r => aValue(r, "Username") + aValue(r, "CommenterUsername") + "=" + aValue(r, "Coordinates"))
					.Distinct().OrderBy(s => s, StringComparer.Ordinal).ToList();
			}
		}

		/// <summary>
		/// Signs in as the browser would: follows the stand-in's sign-in page redirect to the callback URL.
		/// </summary>
		private class SignInByRedirect : IAuthenticationProvider
		{
			public AuthenticationResponse Authenticate(AuthenticationRequest aRequest)
			{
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
		/// The NCapture dialog as the user works it: ticks "include coordinates", chooses the collector and the folder, captures.
		/// </summary>
		private class CoordinatesView : IWebDataCollectorView
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public Func<IDataCollector, bool> Choose;
			public string OutputPath;
			public string Message;
			private List<IDataCollector> anOffered;

			public event RunningCollectionCancelledDelegate OnRunningCollectionCancelled;
			public event CaptureDataDelegate OnCaptureData;
			public event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;
			public event CaptureCanceledDelegate OnCaptureCancelled;

			public IEnumerable<IDataCollector> Collectors { set { anOffered = value.ToList(); } }
			public IDataCollector SelectedCollector { get { return DataProperties.SelectedCollector; } }
			public CapturedDataProperties DataProperties { get; set; }
			public bool HasAgreeToEndUserLicense { get; set; }

			public void ShowAsModal()
			{
				Assert.False(DataProperties.IncludeCoordinates);
				DataProperties.IncludeCoordinates = true;
				DataProperties.SelectedCollector = anOffered.Single(Choose);
				DataProperties.OutputPath = OutputPath;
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
