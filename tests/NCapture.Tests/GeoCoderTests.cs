/*
 * Runs captures with "include coordinates" switched on and checks which posters and tweeters get
 * coordinates, and that a cancelled worker stops the look-ups. The constructor starts the services
 * and records the licence as accepted before each test. Capture scripts the dialog through OnShow,
 * waits on Done, then turns the package rows into distinct, sorted "name=coordinates" strings.
 * Comparing sorted strings makes the result independent of row order.
 */
namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Facebook;
	using ZENMEREX.NCapture.IE.Extension.Collector.Twitter;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
	using ZENMEREX.NCapture.IE.Extension.GeoCoder;

	/// <summary>
	/// "Include coordinates" ticked in the NCapture dialog geocodes the posters' and tweeters' places into the dataset
	/// (through WebDataController, the collectors, the proxies and GeoCoderService against the stand-in's gazetteer).
	/// </summary>
	[Collection("LocalServices")]
	public class GeoCoderTests : AddOnTestHost
	{
		/// <summary>
		/// Coordinates are compared as text in the "latitude, longitude" form that
		/// GeoCodeLocations' ToString gives, so the digits must match exactly.
		/// </summary>
		private const string LONDON = "51.50853, -0.12574";

		private const string MELBOURNE = "-37.814, 144.96332";

		/// <summary>
		/// Every test here needs the services running and the licence already accepted, so OnShow
		/// never has to accept it.
		/// </summary>
		public GeoCoderTests()
		{
			StartServices();
			LicenseAcceptedBefore();
		}

		[Fact]
		public void FacebookWallGetsCoordinatesForKnownPlacesOnlyAndTheChoiceIsRemembered()
		{
			// A poster whose place is unknown still appears, with nothing after "=", rather than
			// being left out of the rows.
			Assert.Equal(
				new[] { "Alice Walker=" + LONDON, "Bruno Costa=38.71667, -9.13333", "Chen Wei=", "Riverside Library=" + MELBOURNE },
				Capture("https://www.facebook.com/RiversideLibrary/", c => c is FacebookDataCollector));

			// Load reads the settings back from storage, so IncludeCoordinate being true shows the
			// capture saved the tick and did not only hold it in memory.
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
			// WorkerSupportsCancellation must be true, because BackgroundWorker.CancelAsync throws
			// otherwise.
			var aWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			var aGeoCoder = new GeoCoderService();
			Assert.Equal(LONDON, aGeoCoder.GeoCodeLocations(new[] { "London" }, new NotificationToken(aWorker))["London"].ToString());

			// CancelAsync sets CancellationPending. The next call, with a new token on the same
			// worker, must return an empty result instead of London's coordinates.
			aWorker.CancelAsync();

			Assert.Empty(aGeoCoder.GeoCodeLocations(new[] { "London" }, new NotificationToken(aWorker)));
		}

		/// <summary>
		/// The toolbar click on the page, the user ticking "include coordinates" and capturing with the chosen collector;
		/// gives each poster's (or commenter's) distinct "name=coordinates" in the dataset.
		/// </summary>
		private List<string> Capture(string aUrl, Func<IDataCollector, bool> aCollector)
		{
			var aView = new ScriptedView();
			aView.OnShow = () =>
			{
				// The box starts unticked in fresh settings; the later IncludeCoordinate check
				// depends on this start.
				Assert.False(aView.DataProperties.IncludeCoordinates);
				aView.DataProperties.IncludeCoordinates = true;
				aView.Choose(aCollector);
				aView.DataProperties.OutputPath = Path.Combine(aRoot, "out");
				aView.Capture();
			};
			aView.OpenOn(aUrl, "<html><body><script>{\"screenName\":\"alicewalker\"}</script></body></html>", "Page", new SignInByRedirect());
			// Done is signalled when the capture ends. The one-minute limit turns a hang into a
			// failure instead of a stuck test run.
			Assert.True(aView.Done.WaitOne(TimeSpan.FromMinutes(1)));
			Assert.Null(aView.Message);

			using (var aPackage = Package.In(Path.Combine(aRoot, "out")))
			{
				// A missing column counts as empty, so a row from either collector gives the name
				// from whichever of the two columns it has.
				Func<Dictionary<string, string>, string, string> aValue = (aRow, aColumn) => aRow.ContainsKey(aColumn) ? aRow[aColumn] : string.Empty;
				// Distinct drops repeat rows of the same poster, and ordinal ordering keeps the
				// order free of culture, e.g. "chenwei=" sorts before "riversidelib=".
				return aPackage.Rows()
					.Select(r => aValue(r, "Username") + aValue(r, "CommenterUsername") + "=" + aValue(r, "Coordinates"))
					.Distinct().OrderBy(s => s, StringComparer.Ordinal).ToList();
			}
		}
	}
}
