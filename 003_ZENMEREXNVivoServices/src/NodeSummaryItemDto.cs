/*
 * Carries one row of a node summary: a source's name, id, type code and parent folder, plus a
 * coverage value, a reference count and a memo-link flag. All fields are copied directly between
 * the managed object and a native nvNodeSummaryItem, with no Conversions helpers. The unmanaged
 * block that AsStruct returns is freed by ReleaseStruct.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class NodeSummaryItemDto : SlayerDtoBase
  {
    public string sourceName { get; set; }
    public string sourceID { get; set; }
    public int sourceType { get; set; }
    public string parentFolder { get; set; }
    /// <summary>
    /// coverage is a double passed through unchanged; its scale is not set here.
    /// </summary>
    public double coverage { get; set; }
    public int references { get; set; }
    public bool hasMemoLink { get; set; }

    public NodeSummaryItemDto()
    {
    }

    public NodeSummaryItemDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvNodeSummaryItem cStruct = (nvNodeSummaryItem) Marshal.PtrToStructure(structPtr, typeof(nvNodeSummaryItem));

      sourceName = cStruct.sourceName;
      sourceID = cStruct.sourceID;
      sourceType = cStruct.sourceType;
      parentFolder = cStruct.parentFolder;
      coverage = cStruct.coverage;
      references = cStruct.references;
      hasMemoLink = cStruct.hasMemoLink;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvNodeSummaryItem nvCStruct = new nvNodeSummaryItem();

      nvCStruct.sourceName = sourceName;
      nvCStruct.sourceID = sourceID;
      nvCStruct.sourceType = sourceType;
      nvCStruct.parentFolder = parentFolder;
      nvCStruct.coverage = coverage;
      nvCStruct.references = references;
      nvCStruct.hasMemoLink = hasMemoLink;
      // The size comes from the marshaled layout of nvNodeSummaryItem, so the block fits exactly
      // what StructureToPtr writes.
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // One FreeHGlobal is enough because no nested arrays or objects were allocated.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
