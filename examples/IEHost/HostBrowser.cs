// Stands in for Internet Explorer's browser object (SHDocVw.InternetExplorer) and for the site it hands an
// add-on (IServiceProvider giving out the browser): the page is an HTML file loaded into a HostDocument.
namespace ZENMEREX.NCapture.IEHost
{
	using System;
	using System.Runtime.InteropServices;
	using SHDocVw;

	public class HostBrowser : InternetExplorer
	{
		public HostBrowser(string aFile, Uri anAddress)
		{
			LocationURL = anAddress.AbsoluteUri;
			Document = new HostDocument(aFile, anAddress);
		}

		public object Document { get; private set; }

		public string Type
		{
			get { return "HTML Document"; }
		}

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

		private readonly HostBrowser aBrowser;

		public HostSite(HostBrowser aBrowser)
		{
			this.aBrowser = aBrowser;
		}

		public void QueryService(ref Guid guidService, ref Guid riid, out object ppvObject)
		{
			if (guidService != WEB_BROWSER_APP)
			{
				throw new COMException("No such service.", E_NOINTERFACE);
			}

			ppvObject = aBrowser;
		}
	}
}
