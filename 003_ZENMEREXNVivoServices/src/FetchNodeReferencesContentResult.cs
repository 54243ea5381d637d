/*
 * Wraps the result of fetching the content of node references, whose payload is one url string.
 * FromIntPtr copies the status fields and reads url only when Successful. AsStruct writes url into
 * a new unmanaged block that ReleaseStruct frees.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class FetchNodeReferencesContentResult : ResultBase {
    /// <summary>
    /// Null unless a successful result was read or the value was set directly.
    /// </summary>
    public string url { get; set; }
  
    public FetchNodeReferencesContentResult() {
    }
  
    public FetchNodeReferencesContentResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvFetchNodeReferencesContentResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFetchNodeReferencesContentResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // An unsuccessful result skips this copy, so url keeps its null default.
        url = eventData.url;
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvFetchNodeReferencesContentResultStruct();
      eventData.url = url;
      // The block size comes from Marshal.SizeOf on the unmanaged layout of the struct.
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // Expects a pointer from AsStruct, because FreeHGlobal pairs with AllocHGlobal.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
