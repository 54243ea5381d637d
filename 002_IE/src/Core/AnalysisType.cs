namespace ZENMEREX.NCapture.IE.Extension.Core
{
  /// <summary>
  /// How NVivo analyses a dataset column.
  /// </summary>
  public enum AnalysisType
  {
    Classifying,
    Codable
  }
}
