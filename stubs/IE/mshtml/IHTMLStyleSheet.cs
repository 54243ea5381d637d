// Stands in for Internet Explorer's mshtml type library: IHTMLStyleSheet (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A style sheet of the document, linked or inline.
	/// </summary>
	[ComImport]
	[Guid("3050F2E3-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLStyleSheet
	{
		[DispId(1006)]
		string href { [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1014)]
		string cssText { [param: MarshalAs(UnmanagedType.BStr)] set; [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
