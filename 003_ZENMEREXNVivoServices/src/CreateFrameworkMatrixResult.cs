/*
 * Carries the result of creating a framework matrix between the native layer and managed callers.
 * FromIntPtr copies the status fields and then the matrix id and name, the latter only when
 * Successful. AsStruct writes the two strings into a newly allocated unmanaged block, and the
 * caller owns that block until it passes it to ReleaseStruct.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class CreateFrameworkMatrixResult : ResultBase {
    public string frameworkMatrixId { get; set; }
    public string frameworkMatrixName { get; set; }
  
    public CreateFrameworkMatrixResult() {
    }
  
    public CreateFrameworkMatrixResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvCreateFrameworkMatrixResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateFrameworkMatrixResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      // Successful is read after the status fields are assigned. A failed or cancelled result
      // therefore leaves both payload strings null.
      if (this.Successful) {
        frameworkMatrixId = eventData.frameworkMatrixId;
        frameworkMatrixName = eventData.frameworkMatrixName;
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvCreateFrameworkMatrixResultStruct();
      eventData.frameworkMatrixId = frameworkMatrixId;
      eventData.frameworkMatrixName = frameworkMatrixName;
      // Marshal.SizeOf measures the unmanaged layout of the struct, which is the size
      // StructureToPtr needs, not the managed object size.
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    /// <summary>
    /// Pass only pointers that came from AsStruct. FreeHGlobal releases AllocHGlobal blocks, not
    /// memory the native side handed to the IntPtr constructor.
    /// </summary>
    internal static void ReleaseStruct(IntPtr structPtr) {
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
