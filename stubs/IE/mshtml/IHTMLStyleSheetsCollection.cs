// Stands in for Internet Explorer's mshtml type library: IHTMLStyleSheetsCollection (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The style sheets of the document.
	/// </summary>
	[ComImport]
	[Guid("3050F37E-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLStyleSheetsCollection
	{
		[DispId(1001)]
		int length { get; }

		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object item([In, MarshalAs(UnmanagedType.Struct)] ref object pvarIndex);
	}
}
