// Stands in for Internet Explorer's mshtml type library: IHTMLDOMNode (real IID and DispId),
// declaring only the member the NCapture add-on uses to insert elements.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A node of the document tree.
	/// </summary>
	[ComImport]
	[Guid("3050F5DA-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLDOMNode
	{
		[DispId(-2147417039)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IHTMLDOMNode appendChild([In, MarshalAs(UnmanagedType.Interface)] IHTMLDOMNode newChild);
	}
}
