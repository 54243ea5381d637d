// Stands in for Internet Explorer's browser object (SHDocVw.InternetExplorer) and for the site it hands an
// add-on (IServiceProvider giving out the browser): the page is an HTML file loaded into a HostDocument.
namespace ZENMEREX.NCapture.IEHost
{
	using System;
	using System.Runtime.InteropServices;
	using SHDocVw;

	public class HostBrowser : InternetExplorer
	{
		private readonly string myFile;

		public HostBrowser(string aFile, Uri anAddress)
		{
			myFile = aFile;
			LocationURL = anAddress.AbsoluteUri;

			// a PDF is shown by the PDF reader's control, which is no HTML document (and this host has none)
			Type = aFile.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? "Adobe Acrobat Document" : "HTML Document";
			Refresh();
		}

		/// <summary>
		/// Loads the page again from its file.
		/// </summary>
		public void Refresh()
		{
			Document = Type == "HTML Document" ? new HostDocument(myFile) : null;
		}

		public object Document { get; private set; }

		public string Type { get; private set; }

		public string LocationURL { get; private set; }

		public tagREADYSTATE ReadyState
		{
			get { return tagREADYSTATE.READYSTATE_COMPLETE; }
		}
	}

	public class HostSite : ZENMEREX.NCapture.IE.Extension.NativeMethods.IServiceProvider
	{
		/// <summary>
		/// SID_SWebBrowserApp: the service under which IE gives out its browser object.
		/// </summary>
		private static readonly Guid WEB_BROWSER_APP = new Guid("0002DF05-0000-0000-C000-000000000046");

		private const int E_NOINTERFACE = unchecked((int)0x80004002);

		private readonly HostBrowser myBrowser;

		public HostSite(HostBrowser aBrowser)
		{
			myBrowser = aBrowser;
		}

		public void QueryService(ref Guid guidService, ref Guid riid, out object ppvObject)
		{
			if (guidService != WEB_BROWSER_APP)
			{
				throw new COMException("No such service.", E_NOINTERFACE);
			}

			ppvObject = myBrowser;
		}
	}
}
