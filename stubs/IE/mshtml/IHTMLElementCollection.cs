// Stands in for Internet Explorer's mshtml type library: IHTMLElementCollection (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A list of elements of the document.
	/// </summary>
	[ComImport]
	[Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLElementCollection
	{
		[DispId(1500)]
		int length { get; }

		[DispId(0)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object item([In, Optional, MarshalAs(UnmanagedType.Struct)] object name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object index);
	}
}
