namespace ZENMEREX.NCapture.IE.Extension.Core
{
  /// <summary>
  /// The type of the values of a dataset column.
  /// </summary>
  public enum DataType
  {
    Text,
    Integer,
    DateTime,
    Image
  }
}
