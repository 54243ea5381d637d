/*
 * Wraps the CSS text of one stylesheet as a value that cannot change, and NcHtmlDocument holds a
 * sequence of these next to the page's HTML.
 */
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

  public class NcStylesheet
  {
    #region Fields
    #endregion

    #region Properties

    /// <summary>
    /// The text is stored as given, null included, and the private setter keeps it fixed after
    /// construction.
    /// </summary>
    public NcStylesheet(string aCssText)
    {
      CssText = aCssText;
    }

    public string CssText { get; private set; }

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
