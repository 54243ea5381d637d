/*
 * Carries the list of node ids produced when nodes are created from sources. Reading from native
 * memory copies the status fields and, only when Successful, converts the native string array into
 * a List via Conversions. AsStruct builds the native array and the outer struct. ReleaseStruct
 * must then undo both, releasing the nested array before the block that holds it.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class CreateNodesFromSourcesResult : ResultBase {
    /// <summary>
    /// Stays null until a successful FromIntPtr or an explicit assignment, so callers must check it
    /// before enumerating.
    /// </summary>
    public System.Collections.Generic.List<string> nodeIds { get; set; }=null;
  
    public CreateNodesFromSourcesResult() {
    }
  
    public CreateNodesFromSourcesResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvCreateNodesFromSourcesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateNodesFromSourcesResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // Conversions turns the marshalled string array into a managed List.
        nodeIds = Conversions.ListFromStringArray(eventData.nodeIds);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvCreateNodesFromSourcesResultStruct();
      // The nested array is produced by Conversions and is owned by the returned block until
      // ReleaseStruct runs.
      eventData.nodeIds = Conversions.StringArrayFromStringList(nodeIds);
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // The struct is read back from the block to recover the nested array handle. This must
      // happen before FreeHGlobal, because the block's contents are no longer valid once it is
      // freed.
      var structContent = (nvCreateNodesFromSourcesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateNodesFromSourcesResultStruct));
      Conversions.ReleaseStringArray(structContent.nodeIds);
  
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
