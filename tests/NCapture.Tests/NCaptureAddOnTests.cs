/*
 * Drives the add-on the way Internet Explorer does. It registers and unregisters the COM extension
 * against a registry kept in the test folder. It clicks the toolbar on a local page and scripts
 * the dialog through OnShow. It also covers the licence gate before a capture, node-name
 * suggestions saved between sessions, and the FileHelper folder and copy operations.
 */
namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Microsoft.Win32;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.WebPage;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Properties;
	using ZENMEREX.NCapture.IE.Extension.ViewModels;

	/// <summary>
	/// The IE add-on as Internet Explorer drives it: registration, the toolbar click, the dialog's events, the broker.
	/// </summary>
	[Collection("LocalServices")]
	public class NCaptureAddOnTests : AddOnTestHost
	{
		[Fact]
		public void RegistrationWritesAndRemovesTheInternetExplorerKeys()
		{
			// Mono keeps its emulated registry under MONO_REGISTRY_PATH, so every key written
			// below lands in the test's folder.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(aRoot, "registry"));
			// The Internet Explorer version key and the ElevationPolicy parent are created first,
			// as a machine with Internet Explorer would have them.
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer").SetValue("Version", "11.0");
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy").Close();
			const string anExtension = @"Software\Microsoft\Internet Explorer\Extensions\{b9c5d5a9-2b89-427d-bb30-32f567eaa60d}";
			const string aPolicy = @"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\{d166d7fa-9537-4012-a9fd-4a1fb359f2f8}";
			string aMenu = @"Software\Microsoft\Internet Explorer\MenuExt\" + Resources.IE_Toolbar_ButtonText;

			ExtensionManager.Register(typeof(ExtensionManager));
			// Registering twice must leave the same single set of keys, not fail.
			ExtensionManager.Register(typeof(ExtensionManager)); // a repair or upgrade registers again

			Assert.Equal("{b9c5d5a9-2b89-427d-bb30-32f567eaa60d}", Registry.LocalMachine.OpenSubKey(anExtension).GetValue("ClsidExtension"));
			Assert.Equal(Resources.IE_Toolbar_ButtonText, Registry.LocalMachine.OpenSubKey(anExtension).GetValue("ButtonText"));
			Assert.Equal("ZENMEREX.NCapture.IE.Utility.exe", Registry.LocalMachine.OpenSubKey(aPolicy).GetValue("AppName"));

			// the toolbar icon (<dll>,102) and the context menu's script (res://<dll>/101) are in the resources beside the add-on
			string anIcon = (string)Registry.LocalMachine.OpenSubKey(anExtension).GetValue("Icon");
			// The Icon value is "<dll>,<index>". Cutting at the last comma turns e.g.
			// "/x/a.dll,102" into "/x/a.dll", which must exist.
			Assert.True(File.Exists(anIcon.Substring(0, anIcon.LastIndexOf(','))), anIcon);
			string aScript = ((string)Registry.CurrentUser.OpenSubKey(aMenu).GetValue(string.Empty)).Substring("res://".Length);
			Assert.Contains("Exec(external.menuArguments)", File.ReadAllText(aScript.Substring(0, aScript.LastIndexOf('/'))));

			// Unregistering must remove all three keys that Register wrote, including the one
			// under CurrentUser.
			ExtensionManager.Unregister(typeof(ExtensionManager));

			Assert.Null(Registry.LocalMachine.OpenSubKey(anExtension));
			Assert.Null(Registry.LocalMachine.OpenSubKey(aPolicy));
			Assert.Null(Registry.CurrentUser.OpenSubKey(aMenu));
		}

		[Fact]
		public void ToolbarClickOffersThePageCollectorsAndLeavesAPackageInTheChosenFolder()
		{
			var aView = new ScriptedView();
			string aFolder = Path.Combine(aRoot, "chosen");
			aView.OnShow = () =>
			{
				aView.DataProperties.OutputPath = aFolder;
				aView.DataProperties.Nodes = new[] { "Pages" };
				aView.AcceptLicense();
				CheckFolderAndCapture(aView);
			};

			ClickToolbarButton(aView);

			// Only the web page and article collectors are offered for a plain page, in this
			// order.
			Assert.Equal(new[] { WebPageCollector.IDENTIFIER_WEB_PAGE, ArticleCollector.IDENTIFIER_ARTICLE }, aView.Offered.Select(c => c.Identifier));
			// On timeout the dialog's message becomes the failure text, showing why the capture
			// never ended.
			Assert.True(aView.Done.WaitOne(TimeSpan.FromSeconds(60)), aView.Message);

			// the update check's error path on the way: it found no NCapture service (AddOnTestHost's closed port) and the capture went on
			Assert.Null(aView.UpdateMessage);
			// The package is named after the page's title plus .nvcx.
			using (var aPackage = new Package(Path.Combine(aFolder, "A quiet page.nvcx")))
			{
				string aManifest = aPackage.Read("manifest.xml");
				Assert.Contains("<node>Pages</node>", aManifest);
				Assert.Contains("kind=\"WebPage\"", aManifest);
				Assert.Contains("Nothing happens here", aPackage.Read("page.html"));
			}
		}

		[Fact]
		public void CaptureIsRefusedUntilTheLicenseAgreementIsAccepted()
		{
			var aView = new ScriptedView();
			string aFolder = Path.Combine(aRoot, "chosen");
			aView.OnShow = () =>
			{
				aView.DataProperties.OutputPath = aFolder;
				CheckFolderAndCapture(aView);
				Assert.Equal(Resources.EndUserLicenseAgreementControl_Instruction, aView.Message);
				Assert.False(aView.HasAgreeToEndUserLicense);
				// The refused first capture already signalled Done. Without Reset, the wait below
				// would return on the refusal, not on the real capture.
				aView.Done.Reset();
				aView.AcceptLicense();
				CheckFolderAndCapture(aView);
			};

			ClickToolbarButton(aView);

			Assert.True(aView.Done.WaitOne(TimeSpan.FromSeconds(60)), aView.Message);
			// Only the second capture, made after the licence was accepted, wrote a package.
			Assert.Single(Directory.GetFiles(aFolder, "*.nvcx"));
		}

		[Fact]
		public void PreviouslyUsedNodeNamesAreOfferedAndSaved()
		{
			var aSettings = LocalServices.Instance.SettingsStorageService;
			aSettings.PreviouslyEnteredNodeNames = new List<string> { "Interviews", "Internet", "Policy" };
			var aViewModel = new CodeAtNodesViewModel(aSettings);

			// Suggestions are the saved names starting with the typed text, ignoring case: "int"
			// gives the first two but not "Policy", in saved order.
			aViewModel.Nodes[0].NodeName = "int";
			Assert.Equal(new[] { "Interviews", "Internet" }, aViewModel.Nodes[0].PreviouslyUsedNodeNames);

			aViewModel.Nodes[0].NodeName = "Surveys";
			// Only after this call does the new name reach storage, which the reload below reads.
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
			// Passing true makes the missing folder chain a/b, so Directory.Exists holds
			// afterwards.
			Assert.True(FileHelper.IsFolderWriteable(aFolder, true, out aMessage));
			Assert.True(Directory.Exists(aFolder));

			File.WriteAllText(Path.Combine(aRoot, "file"), string.Empty);
			// A folder below a plain file can't be made, so the check fails and the message is the
			// no-write-access text followed by that path.
			Assert.False(FileHelper.IsFolderWriteable(Path.Combine(aRoot, "file", "c"), true, out aMessage));
			Assert.Equal(Resources.CollectorForm_NoWriteAccess + Path.Combine(aRoot, "file", "c"), aMessage);

			string aSource = Path.Combine(aRoot, "page.nvcx");
			File.WriteAllText(aSource, "new");
			File.WriteAllText(Path.Combine(aFolder, "page.nvcx"), "old");
			// The copy reports SUCCESSFUL but does not overwrite: the existing page.nvcx stays and
			// the new content goes to "page (2).nvcx".
			Assert.Equal(FileHelper.SUCCESSFUL, FileHelper.CopyUsingBrokerProcess(aSource, Path.Combine(aFolder, "page.nvcx")));
			Assert.Equal("new", File.ReadAllText(Path.Combine(aFolder, "page (2).nvcx")));
		}

		private static void ClickToolbarButton(ScriptedView aView)
		{
			// The browser loads page.html from beside the test assembly but reports the loopback
			// URL as the page's address.
			aView.ClickToolbarButton(Path.Combine(Path.GetDirectoryName(typeof(NCaptureAddOnTests).Assembly.Location), "page.html"), "http://127.0.0.1/quiet.html");
		}

		/// <summary>
		/// As the dialog's Capture button does: the save folder is checked (and made) before the capture starts.
		/// </summary>
		private static void CheckFolderAndCapture(ScriptedView aView)
		{
			string aMessage;
			// The check's result is ignored here: it only makes the folder, and any refusal comes
			// from Capture.
			FileHelper.IsFolderWriteable(aView.DataProperties.OutputPath, true, out aMessage);
			aView.Capture();
		}
	}
}
