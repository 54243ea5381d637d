namespace ZENMEREX.NCapture.IE.Extension.Core
{
  /// <summary>
  /// The kind of a resource added to a data package.
  /// </summary>
  public enum WebResourceType
  {
    HtmlDocument,
    Image,
    Css,
    PDF
  }
}
