/*
 * Holds a single node's properties and its assigned classification as two nested DTOs. FromIntPtr
 * copies the status fields and, when Successful, constructs both DTOs from the nested native
 * structs. AsStruct calls each DTO's AsStruct before marshalling the outer struct. ReleaseStruct
 * releases the two nested structs and then the outer block.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class GetNodePropertiesResult : ResultBase {
    /// <summary>
    /// Both DTO properties start as null and are filled only by a successful read or by assignment.
    /// </summary>
    public NodeDto nodeProperties { get; set; }=null;
    public AssignedClassificationDto assignedClassification { get; set; }=null;
  
    public GetNodePropertiesResult() {
    }
  
    public GetNodePropertiesResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvGetNodePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodePropertiesResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
      if (this.Successful) {
        nodeProperties = new NodeDto(eventData.nodeProperties);
        // Built on the same success check as nodeProperties, so the two are populated together.
        assignedClassification = new AssignedClassificationDto(eventData.assignedClassification);
  
      }
    }
  
    internal sealed override IntPtr AsStruct() {
      var eventData = new nvGetNodePropertiesResultStruct();
      // Both nodeProperties and assignedClassification must be non-null here; either null default
      // throws NullReferenceException.
      eventData.nodeProperties = nodeProperties.AsStruct();
      eventData.assignedClassification = assignedClassification.AsStruct();
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // The outer struct is read back so each nested struct can be handed to its DTO's
      // ReleaseStruct.
      var structContent = (nvGetNodePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodePropertiesResultStruct));
      NodeDto.ReleaseStruct(structContent.nodeProperties);
      AssignedClassificationDto.ReleaseStruct(structContent.assignedClassification);
  
      // Freed last, because the nested handles were read from this block.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
