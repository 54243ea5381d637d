// Stands in for Internet Explorer's mshtml type library: IHTMLWindow2 (real IID and DispId),
// declaring only the member the NCapture add-on uses.
namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The window holding the document.
	/// </summary>
	[ComImport]
	[Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IHTMLWindow2
	{
		[DispId(1165)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object execScript([In, MarshalAs(UnmanagedType.BStr)] string code, [In, Optional, DefaultParameterValue("JScript")] [MarshalAs(UnmanagedType.BStr)] string language);
	}
}
