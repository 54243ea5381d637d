namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Net;
	using System.Threading;
	using System.Xml.Linq;
	using WebServices;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.DOM;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IEHost;

	/// <summary>
	/// The add-on's surroundings for one test: HOME (LocalLow), XDG_CONFIG_HOME (settings, credentials) and the Mono registry
	/// in a folder of the test's own, with an "out" folder to capture into; every service URL on a closed loopback port until
	/// the web services stand-in is started. All are the process's, so each test class deriving from this joins the
	/// "LocalServices" collection (they don't run alongside); Dispose puts every variable back.
	/// </summary>
	public abstract class AddOnTestHost : IDisposable
	{
		/// <summary>
		/// Every service variable points here until StartServices runs, so a service call fails on
		/// this loopback port instead of reaching a real service.
		/// </summary>
		private const string NO_SERVICE = "http://127.0.0.1:9/";

		/// <summary>
		/// The order matters: the constructor sets entries 0-1 to the test folder, clears entry 2
		/// and points the rest at NO_SERVICE, and StartServices pairs entries from 3 on with its
		/// paths in this same order.
		/// </summary>
		private static readonly string[] SETTINGS = { "HOME", "XDG_CONFIG_HOME", "MONO_REGISTRY_PATH", "NCAPTURE_SERVICE_URL", "FACEBOOK_GRAPH_URL", "FACEBOOK_WWW_URL", "TWITTER_API_URL", "GEOCODER_URL" };

		/// <summary>
		/// A new GUID per instance, so no two tests share a folder.
		/// </summary>
		protected readonly string aRoot = Path.Combine(Path.GetTempPath(), "ncapture-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Read when the field is initialised, before the constructor overwrites the variables, so
		/// Dispose can put them back; a null here removes the variable again.
		/// </summary>
		private readonly string[] aPreviousSettings = SETTINGS.Select(Environment.GetEnvironmentVariable).ToArray();

		protected AddOnTestHost()
		{
			Directory.CreateDirectory(Path.Combine(aRoot, "out"));
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				// HOME and XDG_CONFIG_HOME go to the test folder, MONO_REGISTRY_PATH is removed,
				// and every service URL goes to NO_SERVICE.
				Environment.SetEnvironmentVariable(SETTINGS[i], i < 2 ? aRoot : i == 2 ? null : NO_SERVICE);
			}

			// This comes after the variables are set, and Dispose resets again after restoring
			// them.
			LocalServices.Instance.Reset();
		}

		protected WebServicesHost Services { get; private set; }

		public virtual void Dispose()
		{
			if (Services != null)
			{
				Services.Dispose();
			}

			for (int i = 0; i < SETTINGS.Length; i++)
			{
				Environment.SetEnvironmentVariable(SETTINGS[i], aPreviousSettings[i]);
			}

			LocalServices.Instance.Reset();
			// This comes last; the recursive delete takes the captures, the settings and any
			// copied data with the folder.
			Directory.Delete(aRoot, true);
		}

		/// <summary>
		/// Starts the web services stand-in (from its own data, or from the folder given) and points every service URL at it.
		/// </summary>
		protected WebServicesHost StartServices(string aDataDirectory = null)
		{
			Services = WebServicesHost.Start(0, aDataDirectory);
			string[] aPaths = { "ncapture/", "graph/v3.3", "facebook", "twitter", "geocode" };
			for (int i = 3; i < SETTINGS.Length; i++)
			{
				Environment.SetEnvironmentVariable(SETTINGS[i], Services.BaseUrl + aPaths[i - 3]);
			}

			return Services;
		}

		/// <summary>
		/// A copy of the web services stand-in's data files in the test's folder, for a test to change before starting it.
		/// </summary>
		protected string CopyServiceData()
		{
			string aData = Directory.CreateDirectory(Path.Combine(aRoot, "data")).FullName;
			foreach (string aFile in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(WebServicesHost).Assembly.Location), "data")))
			{
				File.Copy(aFile, Path.Combine(aData, Path.GetFileName(aFile)));
			}

			return aData;
		}

		/// <summary>
		/// The licence agreement accepted in an earlier session.
		/// </summary>
		protected static void LicenseAcceptedBefore()
		{
			LocalServices.Instance.SettingsStorageService.EndUserLicenseAgreementVersion = WebDataController.END_USER_LICENSE_AGREEMENT_VERSION;
			LocalServices.Instance.SettingsStorageService.Save();
		}
	}

	/// <summary>
	/// Signs in as the browser would: follows the stand-in's sign-in page (Facebook dialog, Twitter authorize) redirect to the callback URL.
	/// </summary>
	public class SignInByRedirect : IAuthenticationProvider
	{
		/// <summary>
		/// The number of Authenticate calls, so a test can tell how many sign-ins a capture needed.
		/// </summary>
		public int Count;

		public AuthenticationResponse Authenticate(AuthenticationRequest aRequest)
		{
			Count++;
			var aWebRequest = (HttpWebRequest)WebRequest.Create(aRequest.AuthenticationPageUrl);
			// The Location is read, not followed, because the callback URL need not be served by
			// anyone.
			aWebRequest.AllowAutoRedirect = false;
			using (var aResponse = (HttpWebResponse)aWebRequest.GetResponse())
			{
				// A response with no Location header makes the Uri constructor throw.
				var aFinalUrl = new Uri(aResponse.Headers[HttpResponseHeader.Location]);
				return new AuthenticationResponse(aRequest.GetStage(aFinalUrl) == AuthenticationStage.Complete, aFinalUrl);
			}
		}
	}

	/// <summary>
	/// Plays the user on the NCapture dialog: what ShowAsModal does is the test's script (OnShow). The end of a capture is
	/// the dialog closing or showing a message (Done); an update offered is noted and skipped when SkipUpdate is set.
	/// </summary>
	public class ScriptedView : IWebDataCollectorView, IWebDataControllerFactory
	{
		/// <summary>
		/// CloseForm, DisplayErrorMessage and DisplayInfoMessage set this, so it marks the end of a
		/// capture whether or not it worked.
		/// </summary>
		public readonly ManualResetEvent Done = new ManualResetEvent(false);
		public Action OnShow;
		public bool Shown;
		public List<IDataCollector> Offered;
		public string Message;
		public bool SkipUpdate;
		public string UpdateMessage;
		public string UpdateUrl;

		public event RunningCollectionCancelledDelegate OnRunningCollectionCancelled;
		public event CaptureDataDelegate OnCaptureData;
		public event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;
		/// <summary>
		/// Handlers added here are dropped, so this event never reaches anyone.
		/// </summary>
		public event CaptureCanceledDelegate OnCaptureCancelled { add { } remove { } }

		public IEnumerable<IDataCollector> Collectors { set { Offered = value.ToList(); } }
		public IDataCollector SelectedCollector { get { return DataProperties.SelectedCollector; } }
		public CapturedDataProperties DataProperties { get; set; }
		public bool HasAgreeToEndUserLicense { get; set; }

		/// <summary>
		/// The toolbar click on a page loaded from aFile into the IE stand-in at anAddress: SetSite and Exec, as IE calls them.
		/// </summary>
		public void ClickToolbarButton(string aFile, string anAddress)
		{
			var aManager = new ExtensionManager(this);
			Assert.Equal(0, aManager.SetSite(new HostSite(new HostBrowser(aFile, new Uri(anAddress)))));
			Assert.Equal(0, aManager.Exec(IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero));
		}

		/// <summary>
		/// The dialog WebDataController opens for a page given by its address and HTML, signing in through aSignIn.
		/// </summary>
		public void OpenOn(string aUrl, string aHtml, string aTitle, IAuthenticationProvider aSignIn = null)
		{
			SynchronizationContext.SetSynchronizationContext(null);
			var aContext = new BrowserContext(new Uri(aUrl), new ResourceProvider(null), null, new NcHtmlDocument(aHtml, aTitle), "HTML Document");
			new WebDataController(this, aSignIn).Execute(aContext, null);
		}

		public WebDataController CreateController() { return new WebDataController(this, null); }
		public void Choose(Func<IDataCollector, bool> aCollector) { DataProperties.SelectedCollector = Offered.Single(aCollector); }
		/// <summary>
		/// These raise the dialog's events directly. With no handler attached they throw a
		/// NullReferenceException.
		/// </summary>
		public void AcceptLicense() { OnEndUserLicenseAgreementAcceptance(); }
		public void Capture() { OnCaptureData(); }
		public void CancelRunningCapture() { OnRunningCollectionCancelled(); }

		public void ShowAsModal()
		{
			Shown = true;
			// The script runs inside ShowAsModal, so the controller waits for it as it would for a
			// modal dialog.
			if (OnShow != null)
			{
				OnShow();
			}
		}

		public void CloseForm() { Done.Set(); }
		public void DisplayErrorMessage(string anErrorMessage) { Message = anErrorMessage; Done.Set(); }
		public void DisplayInfoMessage(string aMessage) { Message = aMessage; Done.Set(); }
		/// <summary>
		/// The returned value is the user's choice: true skips the offered update.
		/// </summary>
		public bool DisplayUpdateAvailable(string aMessage, string anUpdateUrl) { UpdateMessage = aMessage; UpdateUrl = anUpdateUrl; return SkipUpdate; }
		public void BringFormToFront() { }
		public void ShowProgress() { }
		public void HideProgress() { }
		public void UpdateProgressMessage1(string aMessage) { }
		public void UpdateProgressMessage2(string aMessage) { }
		/// <summary>
		/// A fixed 96 DPI.
		/// </summary>
		public int GetScreenDpi() { return 96; }
	}

	/// <summary>
	/// An .nvcx package as the tests read it: its entries, and its dataset's rows keyed by column identifier (or name).
	/// </summary>
	public sealed class Package : IDisposable
	{
		private readonly ZipArchive anArchive;

		public Package(string aFile)
		{
			// The archive takes the file stream and closes it when disposed.
			anArchive = new ZipArchive(File.OpenRead(aFile));
		}

		public ReadOnlyCollection<ZipArchiveEntry> Entries { get { return anArchive.Entries; } }

		/// <summary>
		/// The one package in the folder.
		/// </summary>
		public static Package In(string aFolder)
		{
			// Single throws unless the folder holds exactly one package.
			return new Package(Directory.GetFiles(aFolder, "*.nvcx").Single());
		}

		public static string Read(ZipArchiveEntry anEntry)
		{
			using (var aReader = new StreamReader(anEntry.Open()))
			{
				return aReader.ReadToEnd();
			}
		}

		public static byte[] ReadBytes(ZipArchiveEntry anEntry)
		{
			using (var aStream = new MemoryStream())
			{
				anEntry.Open().CopyTo(aStream);
				return aStream.ToArray();
			}
		}

		public string Read(string anEntryName)
		{
			// GetEntry gives null for a missing name, and Read then throws.
			return Read(anArchive.GetEntry(anEntryName));
		}

		public List<Dictionary<string, string>> Rows(string aColumnKey = "identifier")
		{
			XElement aDataset = XDocument.Parse(Read("dataset.xml")).Root;
			// A column without the attribute gives a null key, and ToDictionary then throws.
			List<string> aColumns = aDataset.Element("columns").Elements().Select(c => (string)c.Attribute(aColumnKey)).ToList();
			// Values are paired with columns by position, so a row with more values than columns
			// throws.
			return aDataset.Element("rows").Elements()
				.Select(r => r.Elements().Select((v, i) => new { Column = aColumns[i], v.Value }).ToDictionary(v => v.Column, v => v.Value))
				.ToList();
		}

		public void Dispose()
		{
			anArchive.Dispose();
		}
	}
}
