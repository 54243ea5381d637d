/*
 * Carries only the status of an update-framework-matrix-layout request. The IntPtr constructor
 * copies the five status fields from the native struct. AsStruct allocates a block holding a
 * default struct, and the caller must free it with ReleaseStruct.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class UpdateFrameworkMatrixLayoutResult : ResultBase {
  
    public UpdateFrameworkMatrixLayoutResult() {
    }
  
    public UpdateFrameworkMatrixLayoutResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvUpdateFrameworkMatrixLayoutResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUpdateFrameworkMatrixLayoutResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
    }
  
    internal sealed override IntPtr AsStruct() {
      // The type defines no payload, so a default struct is what gets marshalled.
      var eventData = new nvUpdateFrameworkMatrixLayoutResultStruct();
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // A single FreeHGlobal undoes the single AllocHGlobal in AsStruct; there are no nested
      // allocations.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
