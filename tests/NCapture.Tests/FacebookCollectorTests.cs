namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Newtonsoft.Json.Linq;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Facebook;
	using ZENMEREX.NCapture.IE.Extension.Core;

	/// <summary>
	/// A Facebook wall captured as a dataset through WebDataController and FacebookDataCollector,
	/// signing in through the web services stand-in (NCapture service app keys, Facebook dialog, Graph API).
	/// </summary>
	[Collection("LocalServices")]
	public class FacebookCollectorTests : AddOnTestHost
	{
		private const string PAGE_URL = "https://www.facebook.com/RiversideLibrary/";

		private readonly SignInByRedirect aSignIn = new SignInByRedirect();

		private readonly ScriptedView aView = new ScriptedView();

		[Fact]
		public void PageWallOverTwoPagesGivesEveryPostAndCommentWithItsPoster()
		{
			StartServices();
			Capture(PAGE_URL);

			Assert.Null(aView.Message);
			// Posts come in descending id order, each followed by its comments. A post row has an
			// empty comment id. The rows span both Graph pages.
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
			// One sign-in served the whole capture, both pages included.
			Assert.Equal(1, aSignIn.Count);
		}

		[Fact]
		public void ExpiredTokenLeadsToSigningInAgain()
		{
			StartServices();
			var aStore = LocalServices.Instance.CredentialStorageService;

			// Facebook ends the session while the dialog is open: the token kept at sign-in is now an expired one
			Capture(PAGE_URL, () => aStore.AddCredentials(new Credentials(FacebookAuthenticationService.FACEBOOK_SERVICE_GUID, "100001", "EAAexpiredAlice", DateTime.UtcNow.AddHours(1))));

			Assert.Null(aView.Message);
			Assert.Equal(10, ReadPackageRows().Count);
			Assert.Equal(2, aSignIn.Count);
			// The second sign-in's token replaced the expired one in the store.
			Assert.NotEqual("EAAexpiredAlice", aStore.GetCredentials(FacebookAuthenticationService.FACEBOOK_SERVICE_GUID, "100001").OAuthToken);
		}

		[Fact]
		public void UsersOwnWallIsRefused()
		{
			StartServices();
			Capture("https://www.facebook.com/alice.walker");

			Assert.NotEmpty(aView.Offered);
			// Other collectors are still offered; only the Facebook one is held back on a user's
			// own wall.
			Assert.DoesNotContain(aView.Offered, c => c is FacebookDataCollector);
		}

		[Fact]
		public void GraphErrorReachesTheUsersMessage()
		{
			// the newest post's poster has left Facebook: the Graph can't look the id up
			string aData = CopyServiceData();
			var aGraph = JObject.Parse(File.ReadAllText(Path.Combine(aData, "facebook.json")));
			// "100009" is an id with no user in the data, so the Graph cannot look it up.
			aGraph["posts"].Single(p => (string)p["id"] == "300001_500004")["from"] = "100009";
			File.WriteAllText(Path.Combine(aData, "facebook.json"), aGraph.ToString());
			StartServices(aData);

			Capture(PAGE_URL);

			Assert.Equal("(#803) Some of the aliases you requested do not exist: 100009", aView.Message);
			// The error left no package behind, not even a partial one.
			Assert.Empty(Directory.GetFiles(Path.Combine(aRoot, "out")));
		}

		/// <summary>
		/// The toolbar click on a facebook.com page, the user choosing the Facebook capture (if offered) into the test's folder.
		/// </summary>
		private void Capture(string aUrl, Action aWhileDialogOpen = null)
		{
			aView.OnShow = () =>
			{
				var aFacebook = aView.Offered.OfType<FacebookDataCollector>().FirstOrDefault();
				// Without a Facebook collector the script returns without capturing, so Done is
				// never set.
				if (aFacebook == null)
				{
					return;
				}

				// The licence is accepted only when the dialog doesn't already show it accepted,
				// as a user would do.
				if (!aView.HasAgreeToEndUserLicense)
				{
					aView.AcceptLicense();
				}

				if (aWhileDialogOpen != null)
				{
					aWhileDialogOpen();
				}

				aView.DataProperties.SelectedCollector = aFacebook;
				aView.DataProperties.OutputPath = Path.Combine(aRoot, "out");
				aView.Capture();
				// The wait is inside OnShow, so ShowAsModal returns only after the capture ends,
				// as a modal dialog would.
				Assert.True(aView.Done.WaitOne(TimeSpan.FromMinutes(1)));
			};
			aView.OpenOn(aUrl, "<html><body></body></html>", "Riverside Library", aSignIn);
		}

		/// <summary>
		/// Each row of the package's dataset as "post id|comment id|poster or commenter".
		/// </summary>
		private List<string> ReadPackageRows()
		{
			using (var aPackage = Package.In(Path.Combine(aRoot, "out")))
			{
				return aPackage.Rows()
					.Select(v => v["ID"] + "|" + v["CommentID"] + "|" + v[v["CommentID"] == string.Empty ? "Username" : "CommenterUsername"])
					.ToList();
			}
		}
	}
}
