// Stands in for Internet Explorer's mshtml type library: IHTMLScriptElement (real IID and DispIds),
// declaring only the members the NCapture add-on uses, in their vtable order.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A script element of the document.
	/// </summary>
	[ComImport]
	[Guid("3050F28B-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLScriptElement
	{
		/// <summary>
		/// Write-only here; mshtml can also read text.
		/// </summary>
		[DispId(1006)]
		string text { [param: MarshalAs(UnmanagedType.BStr)] set; }
	}
}
