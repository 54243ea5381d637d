namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Threading;
	using Microsoft.Win32;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.WebPage;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.Properties;
	using ZENMEREX.NCapture.IE.Extension.ViewModels;
	using ZENMEREX.NCapture.IEHost;

	/// <summary>
	/// The IE add-on as Internet Explorer drives it: registration, the toolbar click, the dialog's events, the broker.
	/// </summary>
	[Collection("LocalServices")]
	public class NCaptureAddOnTests : IDisposable
	{
		private readonly string aRoot = Path.Combine(Path.GetTempPath(), "ncapture-" + Guid.NewGuid().ToString("N"));

		private readonly string aPreviousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

		private readonly string aPreviousServiceUrl = Environment.GetEnvironmentVariable("NCAPTURE_SERVICE_URL");

		public NCaptureAddOnTests()
		{
			Directory.CreateDirectory(aRoot);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", aRoot);
			// the dialog's update check finds no NCapture service here (a closed loopback port) and carries on
			Environment.SetEnvironmentVariable("NCAPTURE_SERVICE_URL", "http://127.0.0.1:9/");
			LocalServices.Instance.Reset();
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", aPreviousConfigHome);
			Environment.SetEnvironmentVariable("NCAPTURE_SERVICE_URL", aPreviousServiceUrl);
			LocalServices.Instance.Reset();
			Directory.Delete(aRoot, true);
		}

		[Fact]
		public void RegistrationWritesAndRemovesTheInternetExplorerKeys()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(aRoot, "registry"));
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer").SetValue("Version", "11.0");
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy").Close();
			const string anExtension = @"Software\Microsoft\Internet Explorer\Extensions\{b9c5d5a9-2b89-427d-bb30-32f567eaa60d}";
			const string aPolicy = @"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\{d166d7fa-9537-4012-a9fd-4a1fb359f2f8}";
			string aMenu = @"Software\Microsoft\Internet Explorer\MenuExt\" + Resources.IE_Toolbar_ButtonText;

			ExtensionManager.Register(typeof(ExtensionManager));

			Assert.Equal("{b9c5d5a9-2b89-427d-bb30-32f567eaa60d}", Registry.LocalMachine.OpenSubKey(anExtension).GetValue("ClsidExtension"));
			Assert.Equal(Resources.IE_Toolbar_ButtonText, Registry.LocalMachine.OpenSubKey(anExtension).GetValue("ButtonText"));
			Assert.Equal("ZENMEREX.NCapture.IE.Utility.exe", Registry.LocalMachine.OpenSubKey(aPolicy).GetValue("AppName"));
			Assert.NotNull(Registry.CurrentUser.OpenSubKey(aMenu));

			ExtensionManager.Unregister(typeof(ExtensionManager));

			Assert.Null(Registry.LocalMachine.OpenSubKey(anExtension));
			Assert.Null(Registry.LocalMachine.OpenSubKey(aPolicy));
			Assert.Null(Registry.CurrentUser.OpenSubKey(aMenu));
		}

		[Fact]
		public void ToolbarClickOffersThePageCollectorsAndLeavesAPackageInTheChosenFolder()
		{
			var aView = new ScriptedView();
			string aFolder = Path.Combine(aRoot, "out");
			aView.OnShow = () =>
			{
				aView.DataProperties.OutputPath = aFolder;
				aView.DataProperties.Nodes = new[] { "Pages" };
				aView.AcceptLicense();
				aView.Capture();
			};

			ClickToolbarButton(aView);

			Assert.Equal(new[] { WebPageCollector.IDENTIFIER_WEB_PAGE, ArticleCollector.IDENTIFIER_ARTICLE }, aView.Offered.Select(c => c.Identifier));
			Assert.True(aView.Closed.WaitOne(TimeSpan.FromSeconds(60)), aView.Error);
			using (var aPackage = new ZipArchive(File.OpenRead(Path.Combine(aFolder, "A quiet page.nvcx"))))
			{
				string aManifest = new StreamReader(aPackage.GetEntry("manifest.xml").Open()).ReadToEnd();
				Assert.Contains("<node>Pages</node>", aManifest);
				Assert.Contains("kind=\"WebPage\"", aManifest);
				Assert.Contains("Nothing happens here", new StreamReader(aPackage.GetEntry("page.html").Open()).ReadToEnd());
			}
		}

		[Fact]
		public void CaptureIsRefusedUntilTheLicenseAgreementIsAccepted()
		{
			var aView = new ScriptedView();
			string aFolder = Path.Combine(aRoot, "out");
			aView.OnShow = () =>
			{
				aView.DataProperties.OutputPath = aFolder;
				aView.Capture();
				Assert.Equal(Resources.EndUserLicenseAgreementControl_Instruction, aView.Error);
				Assert.False(aView.HasAgreeToEndUserLicense);
				aView.AcceptLicense();
				aView.Capture();
			};

			ClickToolbarButton(aView);

			Assert.True(aView.Closed.WaitOne(TimeSpan.FromSeconds(60)), aView.Error);
			Assert.Single(Directory.GetFiles(aFolder, "*.nvcx"));
		}

		[Fact]
		public void PreviouslyUsedNodeNamesAreOfferedAndSaved()
		{
			var aSettings = LocalServices.Instance.SettingsStorageService;
			aSettings.PreviouslyEnteredNodeNames = new List<string> { "Interviews", "Internet", "Policy" };
			var aViewModel = new CodeAtNodesViewModel(aSettings);

			aViewModel.Nodes[0].NodeName = "int";
			Assert.Equal(new[] { "Interviews", "Internet" }, aViewModel.Nodes[0].PreviouslyUsedNodeNames);

			aViewModel.Nodes[0].NodeName = "Surveys";
			aViewModel.SavePreviouslyUsedNodeNames();

			LocalServices.Instance.Reset();
			var aReloaded = LocalServices.Instance.SettingsStorageService;
			aReloaded.Load();
			Assert.Contains("Surveys", aReloaded.PreviouslyEnteredNodeNames);
		}

		[Fact]
		public void WriteCheckFolderCreationAndCopyGoThroughTheBroker()
		{
			string aFolder = Path.Combine(aRoot, "a", "b");
			string aMessage;
			Assert.True(FileHelper.IsFolderWriteable(aFolder, true, out aMessage));
			Assert.True(Directory.Exists(aFolder));

			File.WriteAllText(Path.Combine(aRoot, "file"), string.Empty);
			Assert.False(FileHelper.IsFolderWriteable(Path.Combine(aRoot, "file", "c"), true, out aMessage));
			Assert.Equal(Resources.CollectorForm_NoWriteAccess + Path.Combine(aRoot, "file", "c"), aMessage);

			string aSource = Path.Combine(aRoot, "page.nvcx");
			File.WriteAllText(aSource, "new");
			File.WriteAllText(Path.Combine(aFolder, "page.nvcx"), "old");
			Assert.Equal(FileHelper.SUCCESSFUL, FileHelper.CopyUsingBrokerProcess(aSource, Path.Combine(aFolder, "page.nvcx")));
			Assert.Equal("new", File.ReadAllText(Path.Combine(aFolder, "page (2).nvcx")));
		}

		private static void ClickToolbarButton(ScriptedView aView)
		{
			string aPage = Path.Combine(Path.GetDirectoryName(typeof(NCaptureAddOnTests).Assembly.Location), "page.html");
			var aBrowser = new HostBrowser(aPage, new Uri("http://127.0.0.1/quiet.html"));
			var aManager = new ExtensionManager(new ControllerFactory(aView));

			Assert.Equal(0, aManager.SetSite(new HostSite(aBrowser)));
			Assert.Equal(0, aManager.Exec(IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero));
		}

		private class ControllerFactory : IWebDataControllerFactory
		{
			private readonly IWebDataCollectorView aView;

			public ControllerFactory(IWebDataCollectorView aView)
			{
				this.aView = aView;
			}

			public WebDataController CreateController()
			{
				return new WebDataController(aView, null);
			}
		}

		/// <summary>
		/// Plays the user on the NCapture dialog: what ShowAsModal does is the test's script.
		/// </summary>
		private class ScriptedView : IWebDataCollectorView
		{
			public readonly ManualResetEvent Closed = new ManualResetEvent(false);
			public Action OnShow;
			public List<IDataCollector> Offered;
			public string Error;

			public event RunningCollectionCancelledDelegate OnRunningCollectionCancelled;
			public event CaptureDataDelegate OnCaptureData;
			public event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;
			public event CaptureCanceledDelegate OnCaptureCancelled;

			public IEnumerable<IDataCollector> Collectors { set { Offered = value.ToList(); } }
			public IDataCollector SelectedCollector { get { return DataProperties.SelectedCollector; } }
			public CapturedDataProperties DataProperties { get; set; }
			public bool HasAgreeToEndUserLicense { get; set; }

			public void AcceptLicense() { OnEndUserLicenseAgreementAcceptance(); }
			public void Capture()
			{
				// as the dialog's Capture button does: the save folder is checked (and made) before the capture starts
				string aMessage;
				FileHelper.IsFolderWriteable(DataProperties.OutputPath, true, out aMessage);
				OnCaptureData();
			}

			public void ShowAsModal() { OnShow(); }
			public void CloseForm() { Closed.Set(); }
			public void DisplayErrorMessage(string anErrorMessage) { Error = anErrorMessage; }
			public void DisplayInfoMessage(string aMessage) { Error = aMessage; }
			public void BringFormToFront() { }
			public void ShowProgress() { }
			public void HideProgress() { }
			public void UpdateProgressMessage1(string aMessage) { }
			public void UpdateProgressMessage2(string aMessage) { }
			public int GetScreenDpi() { return 96; }
			public bool DisplayUpdateAvailable(string aMessage, string anUpdateUrl) { return false; }
		}
	}
}
