// Stands in for the web services the NCapture add-on calls: the command-line start of WebServicesHost.
namespace WebServices
{
	using System;
	using System.Threading;

	public static class Program
	{
		/// <summary>
		/// WebServices.exe [port] [data folder]: serves until stopped (Ctrl+C or a kill), printing the base URL.
		/// </summary>
		public static int Main(string[] anArguments)
		{
			int port = 0;
			if (anArguments.Length > 0 && !int.TryParse(anArguments[0], out port))
			{
				Console.Error.WriteLine("usage: WebServices.exe [port] [data folder]");
				return 1;
			}

			var stopped = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
			using (WebServicesHost host = WebServicesHost.Start(port, anArguments.Length > 1 ? anArguments[1] : null))
			{
				Console.WriteLine(host.BaseUrl);
				stopped.WaitOne();
			}
			return 0;
		}
	}
}
