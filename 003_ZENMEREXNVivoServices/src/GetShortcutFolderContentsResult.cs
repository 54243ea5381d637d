/*
 * Carries the contents of a shortcut folder as a list of ShortcutFolderContentDto. FromIntPtr
 * copies the status fields and, only when Successful, converts the native array into that list via
 * Conversions. AsStruct builds the native array and writes it into a new block. ReleaseStruct
 * frees the nested array first and the outer block second.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class GetShortcutFolderContentsResult : ResultBase {
    /// <summary>
    /// Null by default and after a failed read, so consumers must check for null.
    /// </summary>
    public System.Collections.Generic.List<ShortcutFolderContentDto> folderContents { get; set; }=null;
  
    public GetShortcutFolderContentsResult() {
    }
  
    public GetShortcutFolderContentsResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvGetShortcutFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetShortcutFolderContentsResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // Conversions performs the per-element conversion from native array to DTO list.
        folderContents = Conversions.ListFromShortcutFolderContentArray(eventData.folderContents);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvGetShortcutFolderContentsResultStruct();
      // The native array created here is owned by the returned block until ReleaseStruct runs.
      eventData.folderContents = Conversions.ShortcutFolderContentArrayFromShortcutFolderContentList(folderContents);
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // The block is read back to recover the nested array handle. This must come before the block
      // is freed, since its contents are invalid afterwards.
      var structContent = (nvGetShortcutFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetShortcutFolderContentsResultStruct));
      Conversions.ReleaseShortcutFolderContentArray(structContent.folderContents);
  
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
