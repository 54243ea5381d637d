/*
 * Saves settings and credentials through LocalServices, resets it, loads them back, and checks
 * they survived. The credentials file on disk is also checked not to hold a token as plain text.
 * Credentials that have expired are gone after reloading.
 */
namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Core;

	/// <summary>
	/// The settings and credentials the add-on keeps between sessions, through LocalServices as the add-on reaches them.
	/// The application data folder (XDG_CONFIG_HOME under Mono) points at a folder of the test's own (AddOnTestHost).
	/// </summary>
	[Collection("LocalServices")]
	public class LocalServicesTests : AddOnTestHost
	{
		/// <summary>
		/// A fixed service key for the credentials; the store looks them up by this key together
		/// with the user name.
		/// </summary>
		private static readonly Guid aService = new Guid("DFE7BD94-5C1F-43F4-9131-0DD1D9702A15");

		[Fact]
		public void SettingsAreRememberedForTheNextSession()
		{
			var aSettings = LocalServices.Instance.SettingsStorageService;
			aSettings.SaveLocation = Path.Combine(aRoot, "captures");
			aSettings.EndUserLicenseAgreementVersion = "2.0";
			aSettings.IncludeCoordinate = true;
			aSettings.PreviouslyEnteredNodeNames.Add("Topics\\Health");
			aSettings.Save();

			// Reset drops the services held so far, so the next Instance access gives new ones
			// that must read from disk.
			LocalServices.Instance.Reset();
			var aReloaded = LocalServices.Instance.SettingsStorageService;
			aReloaded.Load();

			Assert.Equal(Path.Combine(aRoot, "captures"), aReloaded.SaveLocation);
			Assert.Equal("2.0", aReloaded.EndUserLicenseAgreementVersion);
			Assert.True(aReloaded.IncludeCoordinate);
			Assert.Equal(new[] { "Topics\\Health" }, aReloaded.PreviouslyEnteredNodeNames);
			// The client identifier must also survive the reload unchanged.
			Assert.Equal(aSettings.ClientIdentifer, aReloaded.ClientIdentifer);
		}

		[Fact]
		public void CredentialsAreKeptProtectedAndExpiredOnesDropped()
		{
			var aStore = LocalServices.Instance.CredentialStorageService;
			aStore.AddCredentials(new Credentials(aService, "Alice", "token-alice", "secret-alice", DateTime.UtcNow.AddHours(1)));
			// This one expired an hour ago, so it must not come back after Save and Load.
			aStore.AddCredentials(new Credentials(aService, "Bob", "token-bob", DateTime.UtcNow.AddHours(-1)));
			aStore.Save();

			// Single requires exactly one cd.dat anywhere under the test's folder.
			var aFile = Directory.GetFiles(aRoot, "cd.dat", SearchOption.AllDirectories).Single();
			Assert.DoesNotContain("token-alice", File.ReadAllText(aFile));

			LocalServices.Instance.Reset();
			var aReloaded = LocalServices.Instance.CredentialStorageService;
			aReloaded.Load();

			// The lower-case "alice" still finds the entry saved as "Alice".
			var anAlice = aReloaded.GetCredentials(aService, "alice");
			Assert.Equal("token-alice", anAlice.OAuthToken);
			Assert.Equal("secret-alice", anAlice.OAuthTokenSecret);
			Assert.Null(aReloaded.GetCredentials(aService, "Bob"));
		}
	}
}
