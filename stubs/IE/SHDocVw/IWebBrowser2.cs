// Stands in for Internet Explorer's SHDocVw type library: IWebBrowser2 (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace SHDocVw
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The browser window hosting the add-on.
	/// </summary>
	[ComImport]
	[Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IWebBrowser2
	{
		/// <summary>Loads the current page again.</summary>
		[DispId(-550)]
		void Refresh();

		/// <summary>The active document (an mshtml document for an HTML page).</summary>
		[DispId(203)]
		object Document { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		/// <summary>The type name of the contained document.</summary>
		[DispId(204)]
		string Type { [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>The URL of the current location.</summary>
		[DispId(211)]
		string LocationURL { [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>The loading state of the current document.</summary>
		[DispId(-525)]
		tagREADYSTATE ReadyState { get; }
	}
}
