// Stands in for Internet Explorer's mshtml type library: IHTMLElement2 (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The layout side of an element: the size of its scrolled content.
	/// </summary>
	[ComImport]
	[Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLElement2
	{
		[DispId(-2147417055)]
		int scrollHeight { get; }

		[DispId(-2147417054)]
		int scrollWidth { get; }
	}
}
