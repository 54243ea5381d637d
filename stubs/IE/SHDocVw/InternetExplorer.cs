// Stands in for Internet Explorer's SHDocVw type library: the InternetExplorer coclass interface
// (same IID as IWebBrowser2), which Internet Explorer hands the add-on through its site.
namespace SHDocVw
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// An Internet Explorer browser window.
	/// </summary>
	[ComImport]
	[Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
	public interface InternetExplorer : IWebBrowser2
	{
	}
}
