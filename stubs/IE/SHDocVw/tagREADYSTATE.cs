// Stands in for Internet Explorer's SHDocVw type library: the READYSTATE values of a document.
namespace SHDocVw
{
	/// <summary>
	/// The loading state of a document.
	/// </summary>
	public enum tagREADYSTATE
	{
		READYSTATE_UNINITIALIZED = 0,
		READYSTATE_LOADING = 1,
		READYSTATE_LOADED = 2,
		READYSTATE_INTERACTIVE = 3,
		READYSTATE_COMPLETE = 4
	}
}
