/*
 * Marshals a node made of nested item general properties, a parent id and an aggregate flag. The
 * general properties live in their own native block. FromIntPtr builds an ItemGeneralPropertiesDto
 * from the inner pointer, AsStruct allocates it, and ReleaseStruct frees it before the node block.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class NodeDto : SlayerDtoBase
  {
    public ItemGeneralPropertiesDto generalProperties { get; set; }
    public string parentId { get; set; }
    public bool isAggregate { get; set; }

    public NodeDto()
    {
    }

    public NodeDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvNode cStruct = (nvNode) Marshal.PtrToStructure(structPtr, typeof(nvNode));

      generalProperties = new ItemGeneralPropertiesDto(cStruct.generalProperties);
      parentId = cStruct.parentId;
      isAggregate = cStruct.isAggregate;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvNode nvCStruct = new nvNode();

      // generalProperties must not be null, otherwise this call throws before any memory is
      // allocated for the node.
      nvCStruct.generalProperties = generalProperties.AsStruct();
      nvCStruct.parentId = parentId;
      nvCStruct.isAggregate = isAggregate;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // The node is read back to reach the nested pointer before that pointer's block is freed.
      nvNode cStruct = (nvNode) Marshal.PtrToStructure(structPtr, typeof(nvNode));

      ItemGeneralPropertiesDto.ReleaseStruct(cStruct.generalProperties);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
