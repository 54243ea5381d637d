/*
 * Fetches resources by URI, either from the cache only or by retrieval with a notification token.
 * Each result comes back as a stream, a file path or a string.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System;
    using System.IO;


    public interface IResourceProvider
    {
        Stream RetrieveFromCacheAsStream(Uri aLocation);

        Stream RetrieveResourceAsStream(Uri aLocation, INotificationToken aNotificationToken);

        string RetrieveFromCacheAsPath(Uri aLocation);

        string RetrieveResourceAsPath(Uri aLocation, INotificationToken aNotificationToken);

        string RetrieveResource(Uri aLocation, INotificationToken aNotificationToken);
    }
}
