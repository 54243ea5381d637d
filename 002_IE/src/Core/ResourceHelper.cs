using System;
using System.Collections.Generic;
using System.Linq;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
  public static class ResourceHelper
  {
    /// <summary>
    /// Cap on the whole generated file name, including the GUID prefix.
    /// </summary>
    private const int MAX_FILENAME_LENGTH = 200;

    public static string ProcessResourceAllowingDownload(Uri aLocation, IWebDataPackage aPackage,
      IResourceProvider aResourceProvider, INotificationToken aNotificationToken,
      WebResourceType aType = WebResourceType.Image)
    {
      return ProcessResourceInternal(string.Empty, aLocation, aPackage,
        aResourceProvider, aType, aNotificationToken, true);
    }    
    
    public static string ProcessResourceAllowingDownload(string aRawUri, Uri aLocation, IWebDataPackage aPackage,
      IResourceProvider aResourceProvider, INotificationToken aNotificationToken,
      WebResourceType aType = WebResourceType.Image)
    {
      return ProcessResourceInternal(aRawUri, aLocation, aPackage,
        aResourceProvider, aType, aNotificationToken, true);
    }

    public static string ProcessResourceWithoutDownload(string aRawUri,Uri aLocation, IWebDataPackage aPackage,
     IResourceProvider aResourceProvider,
     WebResourceType aType = WebResourceType.Image)
    {
      return ProcessResourceInternal(aRawUri,aLocation, aPackage,
        aResourceProvider, aType);
    }

    private static string ProcessResourceInternal(string aRawUri,Uri aLocation, IWebDataPackage aPackage,
      IResourceProvider aResourceProvider, WebResourceType aType,
      INotificationToken aNotificationToken = null, bool anIsDownloadPermittedFlag=false)
    {  
      Uri absoluteUri = null;

      // This is set here as there are 3 methods that can call processResource
      // one of which can override the download permission flag
      bool downloadPermitted = aNotificationToken == null ? false : anIsDownloadPermittedFlag;

      // Work out the absolute file Uri given the source uri
      absoluteUri = aLocation.GetAbsoluteUri(aRawUri);
      
      // A raw URI that cannot be resolved is returned unchanged.
      if (absoluteUri == null)
      {
        // This can't be processed so return the original value
        return aRawUri;
      }

      var processedFileName = string.Empty;

      // Check if this uri has already been added to the package, if so get the friendly name and return it's value
      var existingResource = aPackage.Resources.FirstOrDefault(r => string.Compare(r.Uri.AbsoluteUri, absoluteUri.AbsoluteUri, true) == 0);
      

      if (existingResource != null)
      {
        return existingResource.FriendlyName;
      }

      else
      {
       
        string processedFile = null;
        if (downloadPermitted)
        {
          processedFile = aResourceProvider.RetrieveResourceAsPath(absoluteUri, aNotificationToken);
        }
        else
        {
          processedFile = aResourceProvider.RetrieveFromCacheAsPath(absoluteUri);
        }

        // If neither the download nor the cache yields a file, the caller gets "" rather than the
        // raw URI.
        if (!string.IsNullOrEmpty(processedFile))
        {
          // Put the filename bit into a format which can be used when writing to the temp folder
          var fileName = Uri.UnescapeDataString(absoluteUri.Segments.Last());

          var invalidChars = new List<char>
                          {
                            '<',
                            '>',
                            ':',
                            '"',
                            '/',
                            '\\',
                            '|',
                            '?',
                            '*'
                          };
          invalidChars.ForEach(c => fileName = fileName.Replace(c, '~'));

          // The GUID prefix keeps names unique when two URIs end in the same segment. The GUID and
          // underscore take 37 characters, which leaves 163 for the name. Truncation can cut off
          // the extension.
          processedFileName = string.Format("{0}_{1}", Guid.NewGuid(), fileName);
          
          if (processedFileName.Length > MAX_FILENAME_LENGTH)
          {
            processedFileName = processedFileName.Remove(MAX_FILENAME_LENGTH);
          }


          // Add to web package and return the new filename.
          aPackage.AddResource(absoluteUri, processedFileName, null, aType, processedFile);
        }
        else
        {
          processedFileName = "";
        }
      }
      return processedFileName;
    }
  }
}
