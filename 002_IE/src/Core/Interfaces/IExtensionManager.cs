namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The scriptable interface of the NCapture IE extension (the context menu's script calls Exec with its window).
    /// </summary>
    [ComVisible(true)]
    [Guid("8887EC74-60FA-46CF-A699-66C29C4B2777")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExtensionManager
    {
        int Exec(object aBrowserWindow);
    }
}
