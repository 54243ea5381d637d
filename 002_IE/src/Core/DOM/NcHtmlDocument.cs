/*
 * Holds a captured page's HTML text, its title and its stylesheets, and parses the HTML with
 * HtmlAgilityPack only when Document is first read. The constructor only stores values, and it
 * turns a null stylesheet collection into an empty list so callers can enumerate Stylesheets
 * without a null check.
 */
using System.Collections.Generic;
using HtmlAgilityPack;

namespace ZENMEREX.NCapture.IE.Extension.Core.DOM
{
  #region Fields
  #endregion

  #region Properties
  #endregion

  #region Construction
  #endregion

  #region Methods
  #endregion

  #region Event handling
  #endregion

  #region Overrides / Implementation of Interfaces
  #endregion

  #region Additional methods
  #endregion

  #region Nested Classes
  #endregion

  public class NcHtmlDocument
  {
    #region Fields

    /// <summary>
    /// Cache for the parsed tree. It stays null until Document is read while DocumentContent is
    /// non-empty.
    /// </summary>
    private HtmlDocument myHtmlDocument;

    #endregion

    #region Properties

    public NcHtmlDocument(string aDocumentContent, string aTitle,
      IEnumerable<NcStylesheet> aStylesheetCollection = null)
    {
      DocumentContent = aDocumentContent;
      Title = aTitle;
      Stylesheets = aStylesheetCollection;

      if (Stylesheets == null)
      {
        Stylesheets = new List<NcStylesheet>();
      }
    }

    public IEnumerable<NcStylesheet> Stylesheets { get; private set; }

    public HtmlDocument Document
    {
      get
      {
        // The HTML is parsed once and later reads return the same tree. DocumentContent can only
        // be set by the constructor, so when it is null or empty nothing is parsed and every read
        // returns null.
        if (myHtmlDocument == null && !string.IsNullOrEmpty(DocumentContent))
        {
          myHtmlDocument = new HtmlDocument();
          myHtmlDocument.LoadHtml(DocumentContent);
        }
        return myHtmlDocument;
      }
    }

    public string DocumentContent { get; private set; }

    public string Title { get; private set; }

    #endregion

    #region Construction

    #endregion

    #region Methods

    #endregion

    #region Event handling

    #endregion

    #region Overrides / Implementation of Interfaces

    #endregion

    #region Additional methods

    #endregion
  }
}
