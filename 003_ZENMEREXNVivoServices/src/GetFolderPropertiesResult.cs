/*
 * Carries a folder's properties as one nested FolderPropertyDto. FromIntPtr copies the status
 * fields and, when Successful, builds the DTO from the nested native struct. AsStruct delegates
 * the nested part to FolderPropertyDto.AsStruct before marshalling the outer struct. ReleaseStruct
 * frees in the reverse order: nested properties first, then the outer block.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class GetFolderPropertiesResult : ResultBase {
    /// <summary>
    /// Stays null unless a successful result was read or a value was assigned.
    /// </summary>
    public FolderPropertyDto folderProperties { get; set; }=null;
  
    public GetFolderPropertiesResult() {
    }
  
    public GetFolderPropertiesResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvGetFolderPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetFolderPropertiesResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // The DTO constructor reads the nested native struct. It only runs on success, so the
        // nested data is never read for a failed result.
        folderProperties = new FolderPropertyDto(eventData.folderProperties);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvGetFolderPropertiesResultStruct();
      // folderProperties must be set first: with its null default this call throws
      // NullReferenceException.
      eventData.folderProperties = folderProperties.AsStruct();
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      var structContent = (nvGetFolderPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetFolderPropertiesResultStruct));
      // The nested properties are released through the DTO's own ReleaseStruct before the outer
      // block is freed.
      FolderPropertyDto.ReleaseStruct(structContent.folderProperties);
  
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
