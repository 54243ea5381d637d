namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using WebServices;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.DOM;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.Properties;

	/// <summary>
	/// N13: the NCapture dialog asks the NCapture service (the stand-in, started here) for a newer version.
	/// </summary>
	[Collection("LocalServices")]
	public class ProductUpdateTests : IDisposable
	{
		private readonly string aRoot = Path.Combine(Path.GetTempPath(), "ncapture-" + Guid.NewGuid().ToString("N"));

		private readonly string aPreviousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

		private readonly string aPreviousServiceUrl = Environment.GetEnvironmentVariable("NCAPTURE_SERVICE_URL");

		public ProductUpdateTests()
		{
			Directory.CreateDirectory(aRoot);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", aRoot);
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
		public void AnOlderVersionIsToldOfTheUpdate()
		{
			using (WebServicesHost aHost = WebServicesHost.Start())
			{
				UpdateView aView = OpenDialog(aHost.BaseUrl, false);

				Assert.StartsWith(string.Format(Resources.VersionUpdateForm_NewVersionBlurb, "2.1.0.0"), aView.UpdateMessage);
				Assert.Equal(aHost.BaseUrl + "ncapture/download/NCapture/2.1.0.0", aView.UpdateUrl);
			}
		}

		[Fact]
		public void TheCurrentVersionIsNotTold()
		{
			string aData = Path.Combine(aRoot, "data");
			string aDefaultData = Path.Combine(Path.GetDirectoryName(typeof(WebServicesHost).Assembly.Location), "data");
			Directory.CreateDirectory(aData);
			foreach (string aFile in Directory.GetFiles(aDefaultData))
			{
				File.Copy(aFile, Path.Combine(aData, Path.GetFileName(aFile)));
			}

			string aVersion = typeof(WebDataController).Assembly.GetName().Version.ToString();
			File.WriteAllText(Path.Combine(aData, "ncapture.json"), File.ReadAllText(Path.Combine(aDefaultData, "ncapture.json")).Replace("2.1.0.0", aVersion));

			using (WebServicesHost aHost = WebServicesHost.Start(0, aData))
			{
				Assert.Null(OpenDialog(aHost.BaseUrl, false).UpdateMessage);
				Assert.Contains(aVersion, LocalServices.Instance.SettingsStorageService.CheckUpdateResponse);
			}
		}

		[Fact]
		public void ASkippedVersionIsNotOfferedAgain()
		{
			using (WebServicesHost aHost = WebServicesHost.Start())
			{
				Assert.NotNull(OpenDialog(aHost.BaseUrl, true).UpdateMessage);

				// the next check is due: the skipped version, remembered in the settings, stays unoffered
				ISettingsService aSettings = LocalServices.Instance.SettingsStorageService;
				aSettings.NextCheckForUpdate = DateTime.Now.AddDays(-1);
				aSettings.Save();
				LocalServices.Instance.Reset();

				Assert.Null(OpenDialog(aHost.BaseUrl, false).UpdateMessage);
			}
		}

		[Fact]
		public void AnUpdateNotSkippedWaitsForTheNextCheckDate()
		{
			using (WebServicesHost aHost = WebServicesHost.Start())
			{
				Assert.NotNull(OpenDialog(aHost.BaseUrl, false).UpdateMessage);
				Assert.Null(OpenDialog(aHost.BaseUrl, false).UpdateMessage);
				Assert.True(LocalServices.Instance.SettingsStorageService.NextCheckForUpdate > DateTime.Now.AddDays(WebDataController.UPDATE_CHECK_INTERVAL_DAYS - 1));
			}
		}

		[Fact]
		public void AnUnreachableServiceDoesNotStopACapture()
		{
			string aStoppedUrl;
			using (WebServicesHost aHost = WebServicesHost.Start())
			{
				aStoppedUrl = aHost.BaseUrl;
			}

			string aFolder = Directory.CreateDirectory(Path.Combine(aRoot, "out")).FullName;
			UpdateView aView = OpenDialog(aStoppedUrl, false, aFolder);

			Assert.True(aView.Closed.WaitOne(TimeSpan.FromSeconds(30)), aView.Error);
			Assert.Null(aView.UpdateMessage);
			Assert.Single(Directory.GetFiles(aFolder, "*.nvcx"));
		}

		/// <summary>
		/// Clicks the toolbar button on a small page with the service at aBaseUrl; with anOutputPath the user captures the page there.
		/// </summary>
		private static UpdateView OpenDialog(string aBaseUrl, bool aSkip, string anOutputPath = null)
		{
			Environment.SetEnvironmentVariable("NCAPTURE_SERVICE_URL", aBaseUrl + "ncapture/");
			var aView = new UpdateView { Skip = aSkip, OutputPath = anOutputPath };
			var aPage = new NcHtmlDocument("<html><head><title>Update</title></head><body><p>Nothing new here.</p></body></html>", "Update");
			new WebDataController(aView, null).Execute(new BrowserContext(new Uri("http://127.0.0.1/update.html"), new ResourceProvider(null), null, aPage, "HTML Document"), null);
			Assert.True(aView.Shown);
			return aView;
		}

		private class UpdateView : IWebDataCollectorView
		{
			public readonly ManualResetEvent Closed = new ManualResetEvent(false);
			public bool Skip;
			public string OutputPath;
			public bool Shown;
			public string UpdateMessage;
			public string UpdateUrl;
			public string Error;

			public event RunningCollectionCancelledDelegate OnRunningCollectionCancelled;
			public event CaptureDataDelegate OnCaptureData;
			public event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;
			public event CaptureCanceledDelegate OnCaptureCancelled;

			public IEnumerable<IDataCollector> Collectors { set { } }
			public IDataCollector SelectedCollector { get { return DataProperties.SelectedCollector; } }
			public CapturedDataProperties DataProperties { get; set; }
			public bool HasAgreeToEndUserLicense { get; set; }

			public bool DisplayUpdateAvailable(string aMessage, string anUpdateUrl)
			{
				UpdateMessage = aMessage;
				UpdateUrl = anUpdateUrl;
				return Skip;
			}

			public void ShowAsModal()
			{
				Shown = true;
				if (OutputPath != null)
				{
					DataProperties.OutputPath = OutputPath;
					OnEndUserLicenseAgreementAcceptance();
					OnCaptureData();
				}
			}

			public void CloseForm() { Closed.Set(); }
			public void DisplayErrorMessage(string anErrorMessage) { Error = anErrorMessage; }
			public void DisplayInfoMessage(string aMessage) { Error = aMessage; }
			public void BringFormToFront() { }
			public void ShowProgress() { }
			public void HideProgress() { }
			public void UpdateProgressMessage1(string aMessage) { }
			public void UpdateProgressMessage2(string aMessage) { }
			public int GetScreenDpi() { return 96; }
		}
	}
}
