namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.IO;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.Properties;

	/// <summary>
	/// The NCapture dialog asks the NCapture service (the stand-in, started here) for a newer version.
	/// </summary>
	[Collection("LocalServices")]
	public class ProductUpdateTests : AddOnTestHost
	{
		[Fact]
		public void AnOlderVersionIsToldOfTheUpdate()
		{
			StartServices();
			ScriptedView aView = OpenDialog(false);

			Assert.StartsWith(string.Format(Resources.VersionUpdateForm_NewVersionBlurb, "2.1.0.0"), aView.UpdateMessage);
			// The download address is the service base URL plus the offered version.
			Assert.Equal(Services.BaseUrl + "ncapture/download/NCapture/2.1.0.0", aView.UpdateUrl);
		}

		[Fact]
		public void TheCurrentVersionIsNotTold()
		{
			string aData = CopyServiceData();
			string aVersion = typeof(WebDataController).Assembly.GetName().Version.ToString();
			// Setting the offered version to this assembly's own version leaves nothing newer to
			// offer.
			File.WriteAllText(Path.Combine(aData, "ncapture.json"), File.ReadAllText(Path.Combine(aData, "ncapture.json")).Replace("2.1.0.0", aVersion));
			StartServices(aData);

			Assert.Null(OpenDialog(false).UpdateMessage);
			// The check still happened; its response is kept in the settings.
			Assert.Contains(aVersion, LocalServices.Instance.SettingsStorageService.CheckUpdateResponse);
		}

		[Fact]
		public void ASkippedVersionIsNotOfferedAgain()
		{
			StartServices();
			Assert.NotNull(OpenDialog(true).UpdateMessage);

			// the next check is due: the skipped version, remembered in the settings, stays unoffered
			ISettingsService aSettings = LocalServices.Instance.SettingsStorageService;
			// Putting the next check date in the past and resetting the services makes the next
			// dialog check again.
			aSettings.NextCheckForUpdate = DateTime.Now.AddDays(-1);
			aSettings.Save();
			LocalServices.Instance.Reset();

			Assert.Null(OpenDialog(false).UpdateMessage);
		}

		[Fact]
		public void AnUpdateNotSkippedWaitsForTheNextCheckDate()
		{
			StartServices();
			Assert.NotNull(OpenDialog(false).UpdateMessage);
			// Within the interval no check is made, so a second dialog gets no message.
			Assert.Null(OpenDialog(false).UpdateMessage);
			// The next check is set about UPDATE_CHECK_INTERVAL_DAYS ahead.
			Assert.True(LocalServices.Instance.SettingsStorageService.NextCheckForUpdate > DateTime.Now.AddDays(WebDataController.UPDATE_CHECK_INTERVAL_DAYS - 1));
		}

		/// <summary>
		/// Clicks the toolbar button on a small page; the user skips an update offered when aSkip is set.
		/// (That an unreachable service doesn't stop a capture is seen by NCaptureAddOnTests' toolbar click.)
		/// </summary>
		private static ScriptedView OpenDialog(bool aSkip)
		{
			var aView = new ScriptedView { SkipUpdate = aSkip };
			aView.OpenOn("http://127.0.0.1/update.html", "<html><head><title>Update</title></head><body><p>Nothing new here.</p></body></html>", "Update");
			Assert.True(aView.Shown);
			return aView;
		}
	}
}
