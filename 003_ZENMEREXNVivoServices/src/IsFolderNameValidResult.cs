/*
 * Reports whether a proposed folder name is valid, as one bool alongside the usual status fields.
 * FromIntPtr copies the status fields and reads the flag only when Successful. AsStruct writes the
 * flag into a new unmanaged block that ReleaseStruct frees.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class IsFolderNameValidResult : ResultBase {
    /// <summary>
    /// Defaults to false, so an unsuccessful result reads as not valid. Callers should check
    /// Successful to tell a failed check from a real rejection.
    /// </summary>
    public bool isFolderNameValid { get; set; }=false;
  
    public IsFolderNameValidResult() {
    }
  
    public IsFolderNameValidResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvIsFolderNameValidResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvIsFolderNameValidResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // Copied only on success; otherwise the false default stands.
        isFolderNameValid = eventData.isFolderNameValid;
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvIsFolderNameValidResultStruct();
      eventData.isFolderNameValid = isFolderNameValid;
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      // false is passed because the fresh block holds no earlier struct to clean up.
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // Pass only blocks created by AsStruct, matching AllocHGlobal with FreeHGlobal.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
