// Stands in for Internet Explorer's SHDocVw type library: the READYSTATE value the NCapture add-on checks.
namespace SHDocVw
{
	/// <summary>
	/// The loading state of a document.
	/// </summary>
	public enum tagREADYSTATE
	{
		READYSTATE_COMPLETE = 4
	}
}
