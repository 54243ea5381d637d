/*
 * Wraps the status returned for a set-log-level request and carries no payload. The IntPtr
 * constructor copies error code, cancellation, undoability, request id and revision id from native
 * memory. AsStruct allocates a block holding a default struct, which ReleaseStruct frees.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class SetLogLevelResult : ResultBase {
  
    public SetLogLevelResult() {
    }
  
    public SetLogLevelResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvSetLogLevelResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSetLogLevelResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
    }
  
    internal sealed override IntPtr AsStruct() {
      // With no payload fields, the struct is marshalled with its default values.
      var eventData = new nvSetLogLevelResultStruct();
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // The block from AsStruct is the only allocation, so freeing it completes cleanup.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
