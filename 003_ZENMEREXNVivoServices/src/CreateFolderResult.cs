/*
 * Holds the outcome of a create-folder request as it crosses between managed and native code. The
 * IntPtr constructor runs FromIntPtr, which copies the status fields out of a native struct and,
 * when Successful, the folder's guid and name. AsStruct goes the other way into a new unmanaged
 * block, and that block must be given back to ReleaseStruct.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class CreateFolderResult : ResultBase {
    public string guid { get; set; }
    public string name { get; set; }
  
    public CreateFolderResult() {
    }
  
    public CreateFolderResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvCreateFolderResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateFolderResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      // If the result is unsuccessful, guid and name keep their null defaults.
      if (this.Successful) {
        guid = eventData.guid;
        name = eventData.name;
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvCreateFolderResultStruct();
      eventData.guid = guid;
      eventData.name = name;
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      // fDeleteOld is false because the block was just allocated and holds no earlier struct whose
      // contents could be freed.
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
