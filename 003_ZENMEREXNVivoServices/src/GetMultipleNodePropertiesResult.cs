namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Holds the properties of several nodes together with their assigned classifications, as two
  /// parallel lists. FromIntPtr copies the status fields and, when Successful, converts both native
  /// arrays into lists through Conversions. AsStruct builds both native arrays and places them in
  /// one new block. ReleaseStruct must release each nested array before freeing the outer block, so
  /// the struct is read back first to find them.
  /// </summary>
  public class GetMultipleNodePropertiesResult : ResultBase {
    /// <summary>
    /// Null unless a successful result has been read; a failed result leaves both lists null.
    /// </summary>
    public System.Collections.Generic.List<NodeDto> nodesProperties { get; set; }=null;
    public System.Collections.Generic.List<AssignedClassificationDto> assignedClassifications { get; set; }=null;
  
    public GetMultipleNodePropertiesResult() {
    }
  
    public GetMultipleNodePropertiesResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvGetMultipleNodePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetMultipleNodePropertiesResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        // Both arrays are converted on the same success check, so they are either both filled or
        // both left null.
        nodesProperties = Conversions.ListFromNodeArray(eventData.nodesProperties);
        assignedClassifications = Conversions.ListFromAssignedClassificationArray(eventData.assignedClassifications);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvGetMultipleNodePropertiesResultStruct();
      // Each Conversions call allocates a separate native array owned by the returned block.
      // ReleaseStruct frees both.
      eventData.nodesProperties = Conversions.NodeArrayFromNodeList(nodesProperties);
      eventData.assignedClassifications = Conversions.AssignedClassificationArrayFromAssignedClassificationList(assignedClassifications);
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // The nested array handles live inside the block, so the block is read back before anything
      // is freed.
      var structContent = (nvGetMultipleNodePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetMultipleNodePropertiesResultStruct));
      // The two nested arrays are released independently. Their order between each other does not
      // matter here, but both must be released before the FreeHGlobal below.
      Conversions.ReleaseNodeArray(structContent.nodesProperties);
      Conversions.ReleaseAssignedClassificationArray(structContent.assignedClassifications);
  
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
