using System.Collections.Generic;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
  /// <summary>
  /// A row of a <see cref="WebDataSet"/>: a value for each column name.
  /// </summary>
  public class WebDataSetRow
  {
    private readonly Dictionary<string, object> myValues = new Dictionary<string, object>();

    /// <summary>
    /// Gets or sets the value of a column; null when it isn't set.
    /// </summary>
    /// <param name="aColumnName">The column's name.</param>
    public object this[string aColumnName]
    {
      get
      {
        object value;
        return myValues.TryGetValue(aColumnName, out value) ? value : null;
      }
      set
      {
        myValues[aColumnName] = value;
      }
    }
  }
}
