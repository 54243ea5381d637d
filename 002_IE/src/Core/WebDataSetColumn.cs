namespace ZENMEREX.NCapture.IE.Extension.Core
{
  /// <summary>
  /// A column of a <see cref="WebDataSet"/>.
  /// </summary>
  public class WebDataSetColumn
  {
    /// <summary>
    /// Initializes a column.
    /// </summary>
    /// <param name="aName">The column's (localised) name, by which rows are indexed.</param>
    /// <param name="anIdentifier">The column's fixed identifier, e.g. "Username".</param>
    /// <param name="anAnalysisType">How NVivo analyses the column.</param>
    /// <param name="aDataType">The type of the column's values.</param>
    public WebDataSetColumn(string aName, string anIdentifier, AnalysisType anAnalysisType, DataType aDataType)
    {
      Name = aName;
      Identifier = anIdentifier;
      AnalysisType = anAnalysisType;
      DataType = aDataType;
    }

    public string Name { get; private set; }

    public string Identifier { get; private set; }

    public AnalysisType AnalysisType { get; private set; }

    public DataType DataType { get; private set; }
  }
}
