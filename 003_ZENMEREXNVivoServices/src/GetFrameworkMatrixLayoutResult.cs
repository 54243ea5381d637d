/*
 * Carries a framework matrix layout as one nested FrameworkMatrixLayoutDto. Reading from native
 * memory copies the status fields and, only when Successful, builds the DTO from the nested
 * struct. AsStruct marshals the layout through the DTO's AsStruct and then into a new outer block.
 * ReleaseStruct tears this down nested part first.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class GetFrameworkMatrixLayoutResult : ResultBase {
    /// <summary>
    /// Null until filled by a successful read or set directly by the caller.
    /// </summary>
    public FrameworkMatrixLayoutDto frameworkMatrixLayout { get; set; }=null;
  
    public GetFrameworkMatrixLayoutResult() {
    }
  
    public GetFrameworkMatrixLayoutResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvGetFrameworkMatrixLayoutResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetFrameworkMatrixLayoutResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // Skipped for an unsuccessful result, so the layout property stays null.
        frameworkMatrixLayout = new FrameworkMatrixLayoutDto(eventData.frameworkMatrixLayout);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvGetFrameworkMatrixLayoutResultStruct();
      // A layout must be assigned beforehand; the null default makes this call throw
      // NullReferenceException.
      eventData.frameworkMatrixLayout = frameworkMatrixLayout.AsStruct();
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // Reads the struct back to reach the nested layout so it can be released before the block
      // holding it.
      var structContent = (nvGetFrameworkMatrixLayoutResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetFrameworkMatrixLayoutResultStruct));
      FrameworkMatrixLayoutDto.ReleaseStruct(structContent.frameworkMatrixLayout);
  
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
