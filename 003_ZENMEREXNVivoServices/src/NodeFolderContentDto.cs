using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  /// <summary>
  /// This data structure defines the content of a node folder.
  /// A node folder contains nodes in it.
  /// It indicates the parent node id, its index in the parent folder
  /// the depth of the node, the number of sources with reference from the node
  /// </summary>
  public class NodeFolderContentDto : SlayerDtoBase
  {
    /// <summary>
    /// Held as a nested DTO, so the native struct stores a pointer to a separate BusinessObjectDto
    /// block.
    /// </summary>
    public BusinessObjectDto theBusinessObject { get; set; }
    public string parentNodeId { get; set; }
    public int orderId { get; set; }
    public int depth { get; set; }
    public int sourceCount { get; set; }
    public int referenceClusterCount { get; set; }
    public bool hasMemoLink { get; set; }

    public NodeFolderContentDto()
    {
    }

    public NodeFolderContentDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvNodeFolderContent cStruct = (nvNodeFolderContent) Marshal.PtrToStructure(structPtr, typeof(nvNodeFolderContent));

      // Building the nested DTO copies its fields. No native block is freed here.
      theBusinessObject = new BusinessObjectDto(cStruct.theBusinessObject);
      parentNodeId = cStruct.parentNodeId;
      orderId = cStruct.orderId;
      depth = cStruct.depth;
      sourceCount = cStruct.sourceCount;
      referenceClusterCount = cStruct.referenceClusterCount;
      hasMemoLink = cStruct.hasMemoLink;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvNodeFolderContent nvCStruct = new nvNodeFolderContent();

      // theBusinessObject must be non-null. Otherwise this throws before the outer block is
      // allocated.
      nvCStruct.theBusinessObject = theBusinessObject.AsStruct();
      nvCStruct.parentNodeId = parentNodeId;
      nvCStruct.orderId = orderId;
      nvCStruct.depth = depth;
      nvCStruct.sourceCount = sourceCount;
      nvCStruct.referenceClusterCount = referenceClusterCount;
      nvCStruct.hasMemoLink = hasMemoLink;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      nvNodeFolderContent cStruct = (nvNodeFolderContent) Marshal.PtrToStructure(structPtr, typeof(nvNodeFolderContent));

      // Release the embedded business object first, through the pointer read back from the outer
      // block. Freeing the outer block first would leave that pointer unreadable.
      BusinessObjectDto.ReleaseStruct(cStruct.theBusinessObject);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
