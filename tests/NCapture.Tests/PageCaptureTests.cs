/*
 * Serves a page and its resources from an HttpListener on a free loopback port, loads the page
 * into the browser host, clicks the toolbar, and checks the package written. The constructor
 * points NCAPTURE_SERVICE_URL at this server and starts Serve on a background thread. Serve
 * answers from aFiles and gives 404 for anything else. Capture writes the page both to disk and
 * into aFiles, so the file the browser loads and the bytes fetched by URL agree. anOnRequest runs
 * on the server thread for every request, which lets a test act while the capture is still
 * fetching.
 */
namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Windows.Forms;
	using Xunit;
	using ZENMEREX.NCapture.IE.Extension.Collector.Document;
	using ZENMEREX.NCapture.IE.Extension.Collector.WebPage;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.Properties;
	using ZENMEREX.NCapture.IEHost;

	/// <summary>
	/// A page loaded into the IE stand-in, its images, CSS and PDF served on loopback, captured as the toolbar
	/// click and the dialog drive it: the chosen collector on the controller's worker, then the package in the chosen folder.
	/// </summary>
	[Collection("LocalServices")]
	public class PageCaptureTests : AddOnTestHost
	{
		/// <summary>
		/// The page carries a title, keywords, description, a stylesheet, an image and a relative
		/// link; the tests check each of them in the package.
		/// </summary>
		private const string PAGE = "<html><head><title>Rivers</title><meta name=\"keywords\" content=\"water, rivers\"><meta name=\"description\" content=\"On rivers\">"
			+ "<link rel=\"stylesheet\" href=\"style.css\"></head><body><h1>Rivers</h1><img src=\"logo.png\"><a href=\"more.html\">more</a></body></html>";

		/// <summary>
		/// Served as /logo.png; the packaged image must equal these bytes exactly.
		/// </summary>
		private static readonly byte[] aLogo = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10 };

		/// <summary>
		/// Keys are absolute URL paths with a leading slash, e.g. "/logo.png". Tests add entries
		/// while the server thread reads them.
		/// </summary>
		private readonly Dictionary<string, byte[]> aFiles = new Dictionary<string, byte[]>();

		private readonly HttpListener aServer = new HttpListener();

		private readonly string anAddress;

		/// <summary>
		/// Does nothing by default; CancelStopsTheCapture replaces it.
		/// </summary>
		private Action<string> anOnRequest = aPath => { };

		public PageCaptureTests()
		{
			// Port 0 makes the system pick a free port. The TcpListener is stopped at once so that
			// HttpListener can bind the same port.
			var aPort = new TcpListener(IPAddress.Loopback, 0);
			aPort.Start();
			anAddress = "http://127.0.0.1:" + ((IPEndPoint)aPort.LocalEndpoint).Port + "/";
			aPort.Stop();
			aServer.Prefixes.Add(anAddress);
			aServer.Start();
			// Service calls from the add-on come to this server too; paths it doesn't hold get a
			// 404.
			Environment.SetEnvironmentVariable("NCAPTURE_SERVICE_URL", anAddress);
			// A background thread does not keep the test process alive after the tests end.
			new Thread(Serve) { IsBackground = true }.Start();
			aFiles["/logo.png"] = aLogo;
			aFiles["/style.css"] = Encoding.UTF8.GetBytes("h1 { color: teal; }");
		}

		public override void Dispose()
		{
			// Closing the listener makes the pending GetContext throw, which ends Serve's loop
			// through its catch.
			aServer.Close();
			base.Dispose();
		}

		[Fact]
		public void AWebPageIsPackagedWithItsImagesCssLinksAndMetadata()
		{
			Capture(PAGE, "rivers.html", aView => { });

			using (var aPackage = OpenPackage("Rivers"))
			{
				string aPage = aPackage.Read("page.html");
				// Stored resources get a generated prefix before their own name, so they are found
				// by their name's ending.
				ZipArchiveEntry anImage = aPackage.Entries.Single(e => e.Name.EndsWith("_logo.png"));
				ZipArchiveEntry aStyle = aPackage.Entries.Single(e => e.Name.EndsWith(".zenmerex.css"));
				// The image and stylesheet references are rewritten to package entry names, while
				// the link to more.html is made absolute against the server.
				Assert.Contains("src=\"" + anImage.Name + "\"", aPage);
				Assert.Contains("href=\"" + aStyle.Name + "\"", aPage);
				Assert.Contains("href=\"" + anAddress + "more.html\"", aPage);
				Assert.Equal(aLogo, Package.ReadBytes(anImage));
				Assert.Equal("h1 { color: teal; }", Package.Read(aStyle));

				string aManifest = aPackage.Read("manifest.xml");
				Assert.Contains("kind=\"WebPage\"", aManifest);
				// Each metadata item must appear as key=...; for accessDate only the key is
				// checked.
				foreach (string anItem in new[] { "\"url\" value=\"" + anAddress + "rivers.html\"", "\"title\" value=\"Rivers\"", "\"keywords\" value=\"water, rivers\"", "\"description\" value=\"On rivers\"", "\"width\" value=\"1024\"", "\"accessDate\"" })
				{
					Assert.Contains("key=" + anItem, aManifest);
				}
			}
		}

		[Fact]
		public void AnArticleGetsTheReadabilityScriptAndStyleInTheDocument()
		{
			HostDocument aDocument = null;
			Capture(PAGE, "rivers.html", aView =>
			{
				// what the dialog does when the article is chosen
				var anArticle = aView.Offered.OfType<ArticleCollector>().Single();
				// PreparePage puts the readability script into the live document and returns true
				// when it ran.
				Assert.True(anArticle.PreparePage(aView.DataProperties.Context));
				aView.DataProperties.SelectedCollector = anArticle;
				aDocument = (HostDocument)aView.DataProperties.Context.BrowserInstance.Document;
			});

			// The script is appended at the end of the browser document's body.
			Assert.EndsWith("<script>" + Resources.ReadabilityJs + "</script>", aDocument.body.innerHTML);
			using (var aPackage = OpenPackage("Rivers"))
			{
				string aPage = aPackage.Read("page.html");
				Assert.Contains("#readability-content img { max-width: 100%; height: auto; }", aPage);
				// The packaged page keeps the readability style but holds no script at all.
				Assert.DoesNotContain("<script", aPage);
			}
		}

		[Fact]
		public void AnArticleTheScriptFailedOnIsReportedToTheUser()
		{
			string aFile = Path.Combine(aRoot, "broken.html");
			// The errorDiv element marks the page as one the readability script failed on.
			File.WriteAllText(aFile, PAGE.Replace("</h1>", "</h1><div id=\"errorDiv\">failed</div>"));
			var aBrowser = new HostBrowser(aFile, new Uri(anAddress + "broken.html"));
			var aContext = new BrowserContext(new Uri(aBrowser.LocationURL), new ResourceProvider(aBrowser), aBrowser);
			aContext.SerialiseDom();
			string aTitle = null;
			// Polls for the first form with a handle, records its title and closes it through
			// Invoke on the form's own thread, so PreparePage is not left waiting on the message.
			new Thread(() =>
			{
				Form aMessage;
				while ((aMessage = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated)) == null)
				{
					Thread.Sleep(50);
				}

				aTitle = aMessage.Text;
				aMessage.Invoke(new Action(aMessage.Close));
			}) { IsBackground = true }.Start();

			// what the dialog does when the article is chosen; false makes it fall back to the web page
			Assert.False(new ArticleCollector().PreparePage(aContext));
			Assert.Equal(Resources.ArticleCollector_ReadabilityScriptErrorTitle, aTitle);
		}

		[Fact]
		public void AnOnlinePdfIsPackaged()
		{
			const string aPdf = "%PDF-1.4\n1 0 obj << /Type /Catalog >> endobj\ntrailer << /Root 1 0 R >>\n%%EOF\n";
			// For a PDF the document collector is the only one offered.
			Capture(aPdf, "paper.pdf", aView => Assert.IsType<DocumentCollector>(aView.Offered.Single()));

			// With no HTML title, the package takes the untitled source name.
			using (var aPackage = OpenPackage(Resources.SourceName_Untitled))
			{
				Assert.Contains("kind=\"Document\"", aPackage.Read("manifest.xml"));
				Assert.Equal(aPdf, Package.Read(aPackage.Entries.Single(e => e.Name.EndsWith("_paper.pdf"))));
			}

			// a document the browser shows without HTML that is no PDF either is not one for the PDF capture
			Assert.False(new DocumentCollector().CanCollect(new BrowserContext(new Uri(anAddress + "notes.xml"), null, aType: "XML Document")));
		}

		[Fact]
		public void AResourceThatCannotBeFetchedIsLeftOutAndTheCaptureGoesOn()
		{
			Capture(PAGE.Replace("<h1>", "<img src=\"gone.png\"><h1>"), "rivers.html", aView => { });

			using (var aPackage = OpenPackage("Rivers"))
			{
				// The image that got a 404 keeps its tag but with an empty src.
				Assert.Contains("src=\"\"", aPackage.Read("page.html"));
				// Four entries and a single logo show nothing was stored for gone.png.
				Assert.Equal(4, aPackage.Entries.Count);
				Assert.Single(aPackage.Entries, e => e.Name.EndsWith("_logo.png"));
			}
		}

		[Fact]
		public void AStylesheetImageThatIsNotFoundLeavesNoNameThePackageLacks()
		{
			// The served stylesheet and an inline style each refer to an image the server doesn't
			// hold.
			aFiles["/style.css"] = Encoding.UTF8.GetBytes("body { background: url(bg.png); }");
			Capture(PAGE.Replace("</head>", "<style>h1 { background: url(stripe.png); }</style></head>"), "rivers.html", aView => { });

			using (var aPackage = OpenPackage("Rivers"))
			{
				string aText = aPackage.Read("page.html") + Package.Read(aPackage.Entries.Single(e => e.Name.EndsWith(".zenmerex.css")));
				// Generated names are 36 hex digits and dashes, then "_" and the file name. Every
				// such name in the page or stylesheet must be an entry, so no rewritten reference
				// points at a missing image.
				MatchCollection aNames = Regex.Matches(aText, @"[0-9a-f-]{36}_[\w.]+");
				Assert.Contains(aNames.Cast<Match>(), m => m.Value.EndsWith("_logo.png"));
				Assert.All(aNames.Cast<Match>(), m => Assert.Contains(aPackage.Entries, e => e.Name == m.Value));
			}
		}

		[Fact]
		public void CancelStopsTheCapture()
		{
			// The hook is set in OnShow before Capture. Cancelling when the server sees the logo
			// request makes the cancel land while resources are still being fetched.
			ScriptedView aView = Capture(PAGE, "rivers.html", aCapture => anOnRequest = aPath =>
			{
				if (aPath == "/logo.png")
				{
					aCapture.CancelRunningCapture();
				}
			});

			// A stopped capture reports the stopped message and leaves the output folder empty.
			Assert.Equal(Resources.ErrorDialog_EmptyWebDataSet_Stopped, aView.Message);
			Assert.Empty(Directory.GetFiles(Path.Combine(aRoot, "out")));
		}

		[Fact]
		public void AFolderPathTooLongIsRefused()
		{
			// The root plus 230 characters counts as too long, while a short subfolder does not.
			Assert.True(FileHelper.IsPathTooLong(Path.Combine(aRoot, new string('a', 230))));
			Assert.False(FileHelper.IsPathTooLong(Path.Combine(aRoot, "out")));
		}

		/// <summary>
		/// Loads the page (also served at its address) into the IE stand-in and clicks the toolbar button; in the dialog the
		/// user picks the folder, accepts the licence, makes the choice given, captures and waits for the end.
		/// </summary>
		private ScriptedView Capture(string aContent, string aName, Action<ScriptedView> aChoice)
		{
			string aFile = Path.Combine(aRoot, aName);
			File.WriteAllText(aFile, aContent);
			// Served under "/" plus the name, matching the address passed to ClickToolbarButton.
			aFiles["/" + aName] = Encoding.UTF8.GetBytes(aContent);
			var aView = new ScriptedView();
			aView.OnShow = () =>
			{
				aView.DataProperties.OutputPath = Path.Combine(aRoot, "out");
				aView.AcceptLicense();
				aChoice(aView);
				aView.Capture();
			};

			aView.ClickToolbarButton(aFile, anAddress + aName);
			// The capture runs on the controller's worker; Done marks its end.
			Assert.True(aView.Done.WaitOne(TimeSpan.FromSeconds(30)), "The capture did not end.");
			return aView;
		}

		private Package OpenPackage(string aSourceName)
		{
			return new Package(Path.Combine(aRoot, "out", aSourceName + ".nvcx"));
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext aContext;
				try
				{
					aContext = aServer.GetContext();
				}
				catch (Exception)
				{
					return;
				}

				// The hook runs before the response is written, so a cancel it triggers happens
				// while this request is still open.
				anOnRequest(aContext.Request.Url.AbsolutePath);
				byte[] aBody;
				// An unknown path gets status 404 with an empty body.
				if (!aFiles.TryGetValue(aContext.Request.Url.AbsolutePath, out aBody))
				{
					aContext.Response.StatusCode = 404;
					aBody = new byte[0];
				}

				aContext.Response.OutputStream.Write(aBody, 0, aBody.Length);
				aContext.Response.Close();
			}
		}
	}
}
