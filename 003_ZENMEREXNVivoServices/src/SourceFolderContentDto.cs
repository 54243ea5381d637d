/*
 * Describes an entry in a source folder: a nested business object plus a node count, a reference
 * cluster count and a memo-link flag. The business object is its own native block, built by
 * BusinessObjectDto in both FromIntPtr and AsStruct. ReleaseStruct frees it through
 * BusinessObjectDto.ReleaseStruct before freeing the outer block.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class SourceFolderContentDto : SlayerDtoBase
  {
    public BusinessObjectDto theBusinessObject { get; set; }
    public int nodeCount { get; set; }
    public int referenceClusterCount { get; set; }
    public bool hasMemoLink { get; set; }

    public SourceFolderContentDto()
    {
    }

    public SourceFolderContentDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvSourceFolderContent cStruct =
        (nvSourceFolderContent) Marshal.PtrToStructure(structPtr, typeof(nvSourceFolderContent));

      theBusinessObject = new BusinessObjectDto(cStruct.theBusinessObject);
      nodeCount = cStruct.nodeCount;
      referenceClusterCount = cStruct.referenceClusterCount;
      hasMemoLink = cStruct.hasMemoLink;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvSourceFolderContent nvCStruct = new nvSourceFolderContent();

      // theBusinessObject must be set first; its AsStruct allocates the inner block that this
      // struct points to.
      nvCStruct.theBusinessObject = theBusinessObject.AsStruct();
      nvCStruct.nodeCount = nodeCount;
      nvCStruct.referenceClusterCount = referenceClusterCount;
      nvCStruct.hasMemoLink = hasMemoLink;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Reading the struct back recovers the inner pointer, which can no longer be read once the
      // outer block is freed.
      nvSourceFolderContent cStruct =
        (nvSourceFolderContent) Marshal.PtrToStructure(structPtr, typeof(nvSourceFolderContent));

      BusinessObjectDto.ReleaseStruct(cStruct.theBusinessObject);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
