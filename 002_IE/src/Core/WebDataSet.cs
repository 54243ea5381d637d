using System.Collections.Generic;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
  /// <summary>
  /// The data collected from a web service: columns and rows.
  /// </summary>
  public class WebDataSet
  {
    public WebDataSet()
    {
      Columns = new List<WebDataSetColumn>();
      Rows = new List<WebDataSetRow>();
    }

    public List<WebDataSetColumn> Columns { get; private set; }

    public List<WebDataSetRow> Rows { get; private set; }

    public void AddColumn(WebDataSetColumn aColumn)
    {
      Columns.Add(aColumn);
    }

    /// <summary>
    /// Creates an empty row; it belongs to the dataset once added with <see cref="AddRow"/>.
    /// </summary>
    public WebDataSetRow GetNewRow()
    {
      return new WebDataSetRow();
    }

    public void AddRow(WebDataSetRow aRow)
    {
      Rows.Add(aRow);
    }
  }
}
