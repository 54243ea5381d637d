/*
 * Holds two message strings that describe progress. Both can be set freely and are null until
 * assigned.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core
{

  
  public class ProgressUpdate
  {
    #region Fields
    #endregion

    #region Properties

    public string Message1 { get; set; }
    public string Message2 { get; set; }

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
