// Stands in for Internet Explorer's mshtml type library: IHTMLDocument2 (real IID and DispIds),
// declaring only the members the NCapture add-on uses (the page's body, title, window, style sheets,
// and the element creation its script and style insertion needs), in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The HTML document shown in the browser.
	/// </summary>
	[ComImport]
	[Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLDocument2
	{
		[DispId(1004)]
		IHTMLElement body { [return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// Only the getter is declared; mshtml's IHTMLDocument2 also lets title be set.
		/// </summary>
		[DispId(1012)]
		string title { [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1067)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IHTMLElement createElement([In, MarshalAs(UnmanagedType.BStr)] string eTag);

		[DispId(1034)]
		IHTMLWindow2 parentWindow { [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(1069)]
		IHTMLStyleSheetsCollection styleSheets { [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(1071)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IHTMLStyleSheet createStyleSheet([In, Optional, DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] string bstrHref, [In, Optional, DefaultParameterValue(-1)] int lIndex);
	}
}
