// Plays Internet Explorer for the NCapture add-on: the page, its browser and the browser's site are managed
// stand-ins (see HostBrowser, HostDocument); the add-on is driven as IE's toolbar button drives it.
namespace ZENMEREX.NCapture.IEHost
{
	using System;
	using System.IO;
	using ZENMEREX.NCapture.IE.Extension.Core;
	using ZENMEREX.NCapture.IE.Extension.NativeMethods;

	public static class Program
	{
		/// <summary>
		/// IEHost [page.html [address]]: shows the page as loaded from the address (default: the file's own).
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			string aFile = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "page.html"));
			var anAddress = new Uri(args.Length > 1 ? args[1] : new Uri(aFile).AbsoluteUri);

			var aBrowser = new HostBrowser(aFile, anAddress);
			var aManager = new ExtensionManager();

			// what IE does for a toolbar button that runs a COM object: hand it the site, then execute its command
			int aResult = ((IObjectWithSite)aManager).SetSite(new HostSite(aBrowser));
			if (aResult == 0)
			{
				aResult = ((IOleCommandTarget)aManager).Exec(IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero);
			}

			return aResult;
		}
	}
}
