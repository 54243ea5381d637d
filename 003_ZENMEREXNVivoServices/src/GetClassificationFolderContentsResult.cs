/*
 * Carries the contents of a classification folder as a list of ClassificationFolderContentDto.
 * FromIntPtr copies the status fields and, when Successful, converts the native array into that
 * list through Conversions. AsStruct goes the other way, building a native array and placing it in
 * a new block. ReleaseStruct frees the array first and the outer block after it.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class GetClassificationFolderContentsResult : ResultBase {
    /// <summary>
    /// Null by default and after any unsuccessful read, so readers must null-check before
    /// iterating.
    /// </summary>
    public System.Collections.Generic.List<ClassificationFolderContentDto> folderContents { get; set; }=null;
  
    public GetClassificationFolderContentsResult() {
    }
  
    public GetClassificationFolderContentsResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvGetClassificationFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetClassificationFolderContentsResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // The element conversion from native array to DTO list is done entirely by Conversions.
        folderContents = Conversions.ListFromClassificationFolderContentArray(eventData.folderContents);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvGetClassificationFolderContentsResultStruct();
      // Conversions allocates the native array that becomes part of the returned block.
      // ReleaseStruct is the matching release.
      eventData.folderContents = Conversions.ClassificationFolderContentArrayFromClassificationFolderContentList(folderContents);
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // Reading the struct back is how the nested array handle is recovered from the block. It has
      // to happen before the block itself is freed.
      var structContent = (nvGetClassificationFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetClassificationFolderContentsResultStruct));
      Conversions.ReleaseClassificationFolderContentArray(structContent.folderContents);
  
      // The outer block goes last, because the struct read above came from it.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
