/*
 * Wraps the result of a create-node request. The IntPtr constructor copies the native struct's
 * status fields and, when Successful, the new node's guid and name. AsStruct marshals guid and
 * name into a fresh unmanaged block, which the caller must free through ReleaseStruct.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class CreateNodeResult : ResultBase {
    public string guid { get; set; }
    public string name { get; set; }
  
    public CreateNodeResult() {
    }
  
    public CreateNodeResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvCreateNodeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateNodeResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      // On an unsuccessful result the node fields are not read and stay null.
      if (this.Successful) {
        guid = eventData.guid;
        name = eventData.name;
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvCreateNodeResultStruct();
      eventData.guid = guid;
      eventData.name = name;
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      // The block is freshly allocated, so there is no old struct to delete first, hence false.
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
