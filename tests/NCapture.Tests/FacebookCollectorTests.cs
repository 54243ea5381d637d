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
	using Newtonsoft.Json.Linq;
	using WebServices;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Facebook;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.DOM;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

	/// <summary>
	/// N6 and N9 for Facebook: a wall captured as a dataset through WebDataController and FacebookDataCollector,
	/// signing in through the web services stand-in (NCapture service app keys, Facebook dialog, Graph API).
	/// </summary>
	[Collection("LocalServices")]
	public class FacebookCollectorTests : IDisposable
	{
		private const string PAGE_URL = "https://www.facebook.com/RiversideLibrary/";

		private static readonly string[] SETTINGS = { "HOME", "XDG_CONFIG_HOME", "NCAPTURE_SERVICE_URL", "FACEBOOK_GRAPH_URL", "FACEBOOK_WWW_URL" };

		private readonly string aRoot = Path.Combine(Path.GetTempPath(), "facebook-" + Guid.NewGuid().ToString("N"));

		private readonly string[] aPreviousSettings = SETTINGS.Select(Environment.GetEnvironmentVariable).ToArray();

		private readonly DialogFollower aSignIn = new DialogFollower();

		private readonly ChoosingView aView = new ChoosingView();

		private WebServicesHost aHost;

		private WebDataController aController;

		public FacebookCollectorTests()
		{
			Directory.CreateDirectory(Path.Combine(aRoot, "out"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", aRoot);

			// the add-on's temporary folders (LocalLow) are the test's own
			Environment.SetEnvironmentVariable("HOME", aRoot);
			LocalServices.Instance.Reset();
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
		public void PageWallOverTwoPagesGivesEveryPostAndCommentWithItsPoster()
		{
			StartServices(null);
			Capture(PAGE_URL);

			Assert.Null(aView.Message);
			Assert.Equal(
				new[]
				{
					"300001_500004||Bruno Costa", "300001_500003||Riverside Library", "300001_500002||Alice Walker",
					"300001_500002|300001_500002_600006|Chen Wei", "300001_500001||Riverside Library",
					"300001_500001|300001_500001_600001|Alice Walker", "300001_500001|300001_500001_600003|Riverside Library",
					"300001_500001|300001_500001_600002|Bruno Costa", "300001_500001|300001_500001_600004|Chen Wei",
					"300001_500001|300001_500001_600005|Riverside Library"
				},
				ReadPackageRows());
			Assert.Equal(1, aSignIn.SignIns);
		}

		[Fact]
		public void ExpiredTokenLeadsToSigningInAgain()
		{
			StartServices(null);
			var aStore = LocalServices.Instance.CredentialStorageService;

			// Facebook ends the session while the dialog is open: the token kept at sign-in is now an expired one
			Capture(PAGE_URL, () => aStore.AddCredentials(new Credentials(FacebookAuthenticationService.FACEBOOK_SERVICE_GUID, "100001", "EAAexpiredAlice", DateTime.UtcNow.AddHours(1))));

			Assert.Null(aView.Message);
			Assert.Equal(10, ReadPackageRows().Count);
			Assert.Equal(2, aSignIn.SignIns);
			Assert.NotEqual("EAAexpiredAlice", aStore.GetCredentials(FacebookAuthenticationService.FACEBOOK_SERVICE_GUID, "100001").OAuthToken);
		}

		[Fact]
		public void UsersOwnWallIsRefused()
		{
			StartServices(null);
			Capture("https://www.facebook.com/alice.walker");

			Assert.NotEmpty(aView.Offered);
			Assert.DoesNotContain(aView.Offered, c => c is FacebookDataCollector);
		}

		[Fact]
		public void GraphErrorReachesTheUsersMessage()
		{
			// the newest post's poster has left Facebook: the Graph can't look the id up
			var aData = Directory.CreateDirectory(Path.Combine(aRoot, "data")).FullName;
			foreach (string aFile in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(WebServicesHost).Assembly.Location), "data")))
			{
				File.Copy(aFile, Path.Combine(aData, Path.GetFileName(aFile)));
			}

			var aGraph = JObject.Parse(File.ReadAllText(Path.Combine(aData, "facebook.json")));
			aGraph["posts"].Single(p => (string)p["id"] == "300001_500004")["from"] = "100009";
			File.WriteAllText(Path.Combine(aData, "facebook.json"), aGraph.ToString());
			StartServices(aData);

			Capture(PAGE_URL);

			Assert.Equal("(#803) Some of the aliases you requested do not exist: 100009", aView.Message);
			Assert.Empty(Directory.GetFiles(Path.Combine(aRoot, "out")));
		}

		private void StartServices(string aDataDirectory)
		{
			aHost = WebServicesHost.Start(0, aDataDirectory);
			aController = new WebDataController(aView, aSignIn);
			Environment.SetEnvironmentVariable("NCAPTURE_SERVICE_URL", aHost.BaseUrl + "ncapture/");
			Environment.SetEnvironmentVariable("FACEBOOK_GRAPH_URL", aHost.BaseUrl + "graph/v3.3");
			Environment.SetEnvironmentVariable("FACEBOOK_WWW_URL", aHost.BaseUrl + "facebook");
		}

		/// <summary>
		/// The toolbar click on a facebook.com page, the user choosing the Facebook capture (if offered) into the test's folder.
		/// </summary>
		private void Capture(string aUrl, Action aWhileDialogOpen = null)
		{
			SynchronizationContext.SetSynchronizationContext(null);
			aView.OutputPath = Path.Combine(aRoot, "out");
			aView.WhileDialogOpen = aWhileDialogOpen;
			aController.Execute(new BrowserContext(new Uri(aUrl), new ResourceProvider(null), null, new NcHtmlDocument("<html><body></body></html>", "Riverside Library"), "HTML Document"), null);
		}

		/// <summary>
		/// Each row of the package's dataset as "post id|comment id|poster or commenter".
		/// </summary>
		private List<string> ReadPackageRows()
		{
			using (var anArchive = new ZipArchive(File.OpenRead(Directory.GetFiles(Path.Combine(aRoot, "out"), "*.nvcx").Single())))
			using (var aStream = anArchive.GetEntry("dataset.xml").Open())
			{
				var aDataset = XDocument.Load(aStream).Root;
				var aColumns = aDataset.Element("columns").Elements().Select(c => (string)c.Attribute("identifier")).ToList();
				return aDataset.Element("rows").Elements().Select(r => r.Elements().Select(v => v.Value).ToList())
					.Select(v => v[aColumns.IndexOf("ID")] + "|" + v[aColumns.IndexOf("CommentID")] + "|" + v[aColumns.IndexOf(v[aColumns.IndexOf("CommentID")] == string.Empty ? "Username" : "CommenterUsername")])
					.ToList();
			}
		}

		/// <summary>
		/// Signs in as the browser would: follows the stand-in dialog's redirect to the callback URL and its token.
		/// </summary>
		private class DialogFollower : IAuthenticationProvider
		{
			public int SignIns { get; private set; }

			public AuthenticationResponse Authenticate(AuthenticationRequest anAuthenticationRequest)
			{
				SignIns++;
				var aRequest = (HttpWebRequest)WebRequest.Create(anAuthenticationRequest.AuthenticationPageUrl);
				aRequest.AllowAutoRedirect = false;
				using (var aResponse = (HttpWebResponse)aRequest.GetResponse())
				{
					var aFinalUrl = new Uri(aResponse.Headers[HttpResponseHeader.Location]);
					return new AuthenticationResponse(anAuthenticationRequest.GetStage(aFinalUrl) == AuthenticationStage.Complete, aFinalUrl);
				}
			}
		}

		/// <summary>
		/// The NCapture dialog as the user works it: accepts the licence, chooses the Facebook capture and waits for it.
		/// </summary>
		private class ChoosingView : IWebDataCollectorView
		{
			private readonly ManualResetEvent aClosed = new ManualResetEvent(false);

			public event RunningCollectionCancelledDelegate OnRunningCollectionCancelled
			{
				add { }
				remove { }
			}

			public event CaptureDataDelegate OnCaptureData;

			public event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;

			public event CaptureCanceledDelegate OnCaptureCancelled
			{
				add { }
				remove { }
			}

			public string OutputPath { get; set; }

			public Action WhileDialogOpen { get; set; }

			public List<IDataCollector> Offered { get; private set; }

			public string Message { get; private set; }

			public IEnumerable<IDataCollector> Collectors
			{
				set { Offered = value.ToList(); }
			}

			public IDataCollector SelectedCollector { get; private set; }

			public CapturedDataProperties DataProperties { get; set; }

			public bool HasAgreeToEndUserLicense { get; set; }

			public void ShowAsModal()
			{
				aClosed.Reset();
				SelectedCollector = Offered.OfType<FacebookDataCollector>().FirstOrDefault();
				if (SelectedCollector == null)
				{
					return;
				}

				if (!HasAgreeToEndUserLicense)
				{
					OnEndUserLicenseAgreementAcceptance();
				}

				if (WhileDialogOpen != null)
				{
					WhileDialogOpen();
				}

				DataProperties.OutputPath = OutputPath;
				OnCaptureData();
				Assert.True(aClosed.WaitOne(TimeSpan.FromMinutes(1)));
			}

			public void CloseForm()
			{
				aClosed.Set();
			}

			public void DisplayErrorMessage(string anErrorMessage)
			{
				Message = anErrorMessage;
				aClosed.Set();
			}

			public void DisplayInfoMessage(string aMessage)
			{
				Message = aMessage;
				aClosed.Set();
			}

			public void BringFormToFront()
			{
			}

			public void ShowProgress()
			{
			}

			public void HideProgress()
			{
			}

			public void UpdateProgressMessage1(string aMessage)
			{
			}

			public void UpdateProgressMessage2(string aMessage)
			{
			}

			public int GetScreenDpi()
			{
				return 96;
			}

			public bool DisplayUpdateAvailable(string aMessage, string anUpdateUrl)
			{
				return false;
			}
		}
	}
}
