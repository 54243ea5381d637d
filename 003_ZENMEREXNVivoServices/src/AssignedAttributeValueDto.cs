/*
 * Copies one assigned attribute value (ids, name, order and value text) between a managed object
 * and a native nvAssignedAttributeValue. FromIntPtr reads the five fields out of an existing
 * struct. AsStruct writes them into newly allocated unmanaged memory, and that pointer must later
 * be passed to ReleaseStruct.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class AssignedAttributeValueDto : SlayerDtoBase
  {
    public string attributeId { get; set; }
    public string attributeName { get; set; }
    public int attributeOrderId { get; set; }
    public string attributeValueId { get; set; }
    public string attributeValue { get; set; }

    public AssignedAttributeValueDto()
    {
    }

    /// <summary>
    /// Builds the object from a native struct that the caller still owns; nothing at structPtr is
    /// freed here.
    /// </summary>
    public AssignedAttributeValueDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvAssignedAttributeValue cStruct =
        (nvAssignedAttributeValue) Marshal.PtrToStructure(structPtr, typeof(nvAssignedAttributeValue));

      attributeId = cStruct.attributeId;
      attributeName = cStruct.attributeName;
      attributeOrderId = cStruct.attributeOrderId;
      attributeValueId = cStruct.attributeValueId;
      attributeValue = cStruct.attributeValue;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvAssignedAttributeValue nvCStruct = new nvAssignedAttributeValue();

      nvCStruct.attributeId = attributeId;
      nvCStruct.attributeName = attributeName;
      nvCStruct.attributeOrderId = attributeOrderId;
      nvCStruct.attributeValueId = attributeValueId;
      nvCStruct.attributeValue = attributeValue;
      // The block is sized by Marshal.SizeOf, which gives the unmanaged layout size. fDeleteOld is
      // false because the new block holds nothing to clean up.
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Frees only the single block that AsStruct allocated, because this type copies no lists
      // into nested native arrays.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
