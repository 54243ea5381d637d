// Stands in for Internet Explorer's mshtml type library: IHTMLDocument3 (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The DOM level of the HTML document: element look-ups.
	/// </summary>
	[ComImport]
	[Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLDocument3
	{
		[DispId(1088)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IHTMLElement getElementById([In, MarshalAs(UnmanagedType.BStr)] string v);
	}
}
