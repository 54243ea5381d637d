// Stands in for Internet Explorer's mshtml type library: IHTMLElement (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// An element of the HTML document.
	/// </summary>
	[ComImport]
	[Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLElement
	{
		[DispId(-2147418104)]
		IHTMLElement parentElement { [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(-2147417086)]
		string innerHTML { [param: MarshalAs(UnmanagedType.BStr)] set; [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
