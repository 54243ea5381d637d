/*
 * Supplies the resources a captured page refers to as local files. It first looks each one up in
 * the WinInet cache by URL, and otherwise downloads it into a temporary directory. The path
 * methods return the file location. The stream methods open that file for reading with read-write
 * sharing and return null when there is no path or the file cannot be opened. A download blocks
 * the calling thread until it completes, fails, is aborted or the token reports cancellation.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Net;
    using System.Threading;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.NativeMethods;

    public class ResourceProvider : IResourceProvider
    {
        ////Reference to calling control - not used but could be used to set UI param. 
        private readonly object myActiveXCaller;

        public ResourceProvider(object anActiveXCaller)
        {
            this.myActiveXCaller = anActiveXCaller;
        }

        /// <summary>
        /// Only consults the cache and never downloads, so a resource that is not cached gives
        /// null.
        /// </summary>
        public Stream RetrieveFromCacheAsStream(Uri aLocation)
        {
            var fileName = this.GetCacheFilePathByUrl(aLocation);
            Stream retrieved = null;

            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    retrieved = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                catch
                {
                    retrieved = null;
                }
            }

            return retrieved;
        }

        public Stream RetrieveResourceAsStream(Uri aLocation, INotificationToken aNotificationToken)
        {
            var fileName = this.RetrieveResource(aLocation, aNotificationToken);
            Stream retrieved = null;

            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    retrieved = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                catch
                {
                    retrieved = null;
                }
            }

            return retrieved;
        }

        public string RetrieveFromCacheAsPath(Uri aLocation)
        {
            return this.GetCacheFilePathByUrl(aLocation);
        }

        public string RetrieveResourceAsPath(Uri aLocation, INotificationToken aNotificationToken)
        {
            return this.RetrieveResource(aLocation, aNotificationToken);
        }

        /// <summary>
        /// A null or empty cache path triggers a download. The result is a cache file, a new
        /// temporary file, or null when the download did not finish.
        /// </summary>
        public string RetrieveResource(Uri aLocation, INotificationToken aNotificationToken)
        {
            string fileName = this.GetCacheFilePathByUrl(aLocation);

            if (string.IsNullOrEmpty(fileName))
            {
                fileName = this.DownloadResource(aLocation, aNotificationToken);
            }

            return fileName;
        }

        //// download with urlmon, falling back to WebClient on an access violation
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Disposed in finally.")]
        private string DownloadResource(Uri aLocation, INotificationToken aNotificationToken)
        {
            // Each download gets a fresh GUID file name, so separate requests for the same URL do
            // not share a file.
            var cacheDirectory = FileHelper.GetResourceTempDirectory();
            var fileName = Path.Combine(cacheDirectory, Guid.NewGuid().ToString());

            //// Resource names contain HTML encoding for GET Variables separators. 
            //// Code execution is slowed (timeout) and the original URL encoded required by server.
            var url = System.Web.HttpUtility.HtmlDecode(aLocation.AbsoluteUri);

            // These flags are set by the download callbacks and polled by the wait loops below.
            var done = false;
            var aborted = false;
            var error = false;

            var loader = new UrlMonBindStatus();

            try
            {
                loader.OnDownloadComplete += () => { done = true; };
                loader.OnDownloadAborted += _ => { aborted = true; };

                try
                {
                    UrlMon.URLDownloadToFile(this.myActiveXCaller, url, fileName, 0, loader);

                    // Spins with Sleep(0), yielding the time slice, until the bind-status callback
                    // signals completion or abort, or cancellation is requested.
                    while (!done && !aborted && !aNotificationToken.CancellationPending)
                    {
                        Thread.Sleep(0);
                    }
                }
                catch (Exception e)
                {
                    // Only an access violation from the urlmon call switches to WebClient, which
                    // downloads to the same file name. Any other exception is recorded as an
                    // error.
                    if (e is AccessViolationException)
                    {
                        var client = new WebClient();
                        client.DownloadFileCompleted += (sender, args) =>
                        {
                            if (args.Cancelled)
                            {
                                aborted = true;
                                return;
                            }

                            if (args.Error != null)
                            {
                                error = true;
                                return;
                            }

                            done = true;
                        };

                        client.DownloadFileAsync(aLocation, fileName);

                        while (!done && !aborted && !error)
                        {
                            // Cancellation asks WebClient to stop, and the loop keeps spinning
                            // until the completion handler records the cancel, an error or
                            // success.
                            if (aNotificationToken.CancellationPending)
                            {
                                client.CancelAsync();
                            }

                            Thread.Sleep(0);
                        }
                    }
                    else
                    {
                        error = true;
                    }
                }
            }
            finally
            {
                if (loader != null)
                    loader.Dispose();
            }

            // A cancellation requested at any point, even after the download completed, makes the
            // result null.
            if (error || aborted || aNotificationToken.CancellationPending)
                return null;

            return fileName;
        }

        /// <summary>
        /// A null location gives an empty string rather than null. Otherwise the path comes from
        /// WinInetTools, looked up by the HTML-decoded absolute URI.
        /// </summary>
        private string GetCacheFilePathByUrl(Uri aLocation)
        {
            var result = string.Empty;

            if (aLocation != null)
            {
                //// Resource names contain HTML encoding for GET Variables separators. 
                //// Code execution is slowed (timeout) and the original URL encoded required by server.
                var url = System.Web.HttpUtility.HtmlDecode(aLocation.AbsoluteUri);
                result = WinInetTools.GetCacheFilePathByUrl(url);
            }

            return result;
        }
    }
}
