/*
 * Carries the result of an update check: a response code, a description, a URL and a version
 * identifier, each readable and writable.
 */
using System;

namespace ZENMEREX.NCapture.IE.Extension.Core.DTO
{
  public class UpdateResponse
  {
    private ResponseEnum myResponseId;
    /// <summary>
    /// The string fields start empty, so a new response reads as empty rather than null, though a
    /// setter can still store null.
    /// </summary>
    private string myDescription = string.Empty;
    private string myURL = string.Empty;
    private string myVersionId = string.Empty;

    public UpdateResponse()
    {

    }

    #region Properties

    public ResponseEnum ResponseId
    {
      get
      {
        return myResponseId;
      }

      set
      {
        myResponseId = value;
      }
    }

    public String Description
    {
      get
      {
        return myDescription;
      }

      set
      {
        myDescription = value;
      }
    }

    public String URL
    {
      get
      {
        return myURL;
      }

      set
      {
        myURL = value;
      }
    }

    public String VersionId
    {
      get
      {
        return myVersionId;
      }

      set
      {
        myVersionId = value;
      }
    }

    #endregion Properties
  }

}
