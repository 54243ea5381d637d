// Stands in for the web services the NCapture add-on calls (the NCapture service, Facebook's sign-in dialog and
// Graph API, Twitter's OAuth 1.0a steps and REST API 1.1, a geocoder): one HttpListener on 127.0.0.1 routing each
// path prefix to its service, which answers from the request and from the data files.
namespace WebServices
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Web;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// Serves every stand-in on one loopback port: /ncapture/, /facebook/, /graph/, /twitter/ and /geocode.
	/// </summary>
	public class WebServicesHost : IDisposable
	{
		private readonly HttpListener myListener = new HttpListener();
		private readonly Dictionary<string, Action<ServiceCall>> myRoutes;

		private WebServicesHost(int aPort, ServiceData aData)
		{
			var facebook = new FacebookService(aData);
			myRoutes = new Dictionary<string, Action<ServiceCall>>(StringComparer.OrdinalIgnoreCase)
			{
				{ "ncapture", new NCaptureService(aData).Handle },
				{ "facebook", facebook.HandleWww },
				{ "graph", facebook.HandleGraph },
				{ "twitter", new TwitterService(aData).Handle },
				{ "geocode", new GeocoderService(aData).Handle }
			};
			BaseUrl = string.Format("http://127.0.0.1:{0}/", aPort);
			myListener.Prefixes.Add(BaseUrl);
			myListener.Start();
			new Thread(Listen) { IsBackground = true, Name = "WebServicesHost" }.Start();
		}

		/// <summary>
		/// The base URL, "http://127.0.0.1:port/".
		/// </summary>
		public string BaseUrl { get; private set; }

		/// <summary>
		/// Starts serving on the given port (0: a free one) from the data files in the given folder
		/// (null: the data folder beside this assembly).
		/// </summary>
		public static WebServicesHost Start(int aPort = 0, string aDataDirectory = null)
		{
			if (aDataDirectory == null)
			{
				aDataDirectory = Path.Combine(Path.GetDirectoryName(typeof(WebServicesHost).Assembly.Location), "data");
			}
			return new WebServicesHost(aPort != 0 ? aPort : FreePort(), new ServiceData(aDataDirectory));
		}

		public void Stop()
		{
			if (myListener.IsListening)
			{
				myListener.Stop();
			}
			myListener.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		private static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private void Listen()
		{
			while (myListener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = myListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		private void Serve(HttpListenerContext aContext)
		{
			var call = new ServiceCall(aContext);
			try
			{
				Action<ServiceCall> handler;
				string first = call.Segments.Count > 0 ? call.Segments[0] : string.Empty;
				if (myRoutes.TryGetValue(first, out handler))
				{
					call.Consume(1);
					handler(call);
				}
				else
				{
					call.Text(404, "No service at " + call.RawPath);
				}
			}
			catch (Exception ex)
			{
				try
				{
					call.Text(500, ex.ToString());
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				try
				{
					aContext.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// One request: its path segments (those of the service prefix consumed), query and headers, and the ways to answer it.
	/// </summary>
	public class ServiceCall
	{
		private readonly HttpListenerContext myContext;
		private readonly List<string> myConsumed = new List<string>();

		public ServiceCall(HttpListenerContext aContext)
		{
			myContext = aContext;
			string raw = aContext.Request.RawUrl;
			int question = raw.IndexOf('?');
			RawPath = question < 0 ? raw : raw.Substring(0, question);
			RawQuery = question < 0 ? string.Empty : raw.Substring(question + 1);
			Query = HttpUtility.ParseQueryString(RawQuery);
			Segments = RawPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
		}

		public string Method { get { return myContext.Request.HttpMethod; } }

		public string RawPath { get; private set; }

		public string RawQuery { get; private set; }

		public NameValueCollection Query { get; private set; }

		/// <summary>
		/// The path segments left after the consumed prefix.
		/// </summary>
		public List<string> Segments { get; private set; }

		/// <summary>
		/// "http://host:port", as the client addressed this server.
		/// </summary>
		public string Origin
		{
			get { return "http://" + (myContext.Request.Headers["Host"] ?? myContext.Request.Url.Authority).ToLowerInvariant(); }
		}

		/// <summary>
		/// The origin and the consumed prefix, e.g. "http://127.0.0.1:5000/graph/v3.3".
		/// </summary>
		public string Base
		{
			get { return Origin + string.Concat(myConsumed.Select(s => "/" + s)); }
		}

		public string Header(string aName)
		{
			return myContext.Request.Headers[aName];
		}

		public void Consume(int aCount)
		{
			myConsumed.AddRange(Segments.Take(aCount));
			Segments.RemoveRange(0, Math.Min(aCount, Segments.Count));
		}

		public void Json(int aStatus, JToken aBody)
		{
			Bytes(aStatus, Encoding.UTF8.GetBytes(aBody.ToString(Formatting.None)), "application/json; charset=utf-8");
		}

		public void Text(int aStatus, string aBody, string aContentType = "text/plain; charset=utf-8")
		{
			Bytes(aStatus, Encoding.UTF8.GetBytes(aBody), aContentType);
		}

		public void Redirect(string aLocation)
		{
			myContext.Response.Headers["Location"] = aLocation;
			Text(302, "Redirecting to " + aLocation);
		}

		public void Bytes(int aStatus, byte[] aBody, string aContentType)
		{
			var response = myContext.Response;
			response.StatusCode = aStatus;
			response.ContentType = aContentType;
			response.ContentLength64 = aBody.Length;
			response.OutputStream.Write(aBody, 0, aBody.Length);
		}

		/// <summary>
		/// True when the URL is absolute and points at this machine (the stand-ins redirect nowhere else).
		/// </summary>
		public static bool IsLoopback(string aUrl)
		{
			Uri uri;
			return Uri.TryCreate(aUrl, UriKind.Absolute, out uri) && uri.IsLoopback;
		}
	}

	/// <summary>
	/// The data files: ncapture.json, facebook.json, twitter.json and gazetteer.json.
	/// </summary>
	public class ServiceData
	{
		public ServiceData(string aDirectory)
		{
			NCapture = Load(aDirectory, "ncapture.json");
			Facebook = Load(aDirectory, "facebook.json");
			Twitter = Load(aDirectory, "twitter.json");
			Gazetteer = Load(aDirectory, "gazetteer.json");
		}

		public JObject NCapture { get; private set; }

		public JObject Facebook { get; private set; }

		public JObject Twitter { get; private set; }

		public JObject Gazetteer { get; private set; }

		/// <summary>
		/// The application of the NCapture service whose ServiceName is given (the add-on's keys for that service).
		/// </summary>
		public JObject Application(string aServiceName)
		{
			return NCapture["applications"].Children<JObject>().FirstOrDefault(a => string.Equals((string)a["serviceName"], aServiceName, StringComparison.OrdinalIgnoreCase));
		}

		private static JObject Load(string aDirectory, string aName)
		{
			using (var reader = new JsonTextReader(new StringReader(File.ReadAllText(Path.Combine(aDirectory, aName)))) { DateParseHandling = DateParseHandling.None })
			{
				return JObject.Load(reader);
			}
		}
	}
}
