using System.Collections.Generic;
using System.Reflection.Emit;
using System.Text;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
  public static class DataConverter
  {
    /// <summary>
    /// Skips a null list and null items. The separator goes only between written items, so [a,
    /// null, b] with "," gives "a,b".
    /// </summary>
    public static string ToString<T>(List<T> aList, string aSeparator) where T : class
    {
      var builder = new StringBuilder();

      if (aList != null)
      {
        // itterate through aList and build into sb
        foreach (var item in aList)
        {
          if (item != null)
          {
            if (builder.Length > 0)
            {
              builder.Append(aSeparator); // separator between each addition
            }

            builder.Append(item.ToString());
          }
        }
      }

      // convert sb to string and return this results.
      return builder.ToString();
    }
  }
}
