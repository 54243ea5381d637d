/*
 * Converts an attribute and its ordered list of AttributeValueDto entries to and from a native
 * nvBasicAttribute. The values list is the nested part. Conversions turns it into a native array
 * for AsStruct and back into a list in FromIntPtr, and ReleaseStruct frees that array before the
 * outer block.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
  ///<summary>
  /// Describes a basic attribute
  ///</summary>
  public class BasicAttributeDto : SlayerDtoBase
  {
    public string attributeId { get; set; }
    public string name { get; set; }
    public int orderId { get; set; }
    public List<AttributeValueDto> attributeValues { get; set; }

    public BasicAttributeDto()
    {
    }

    public BasicAttributeDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvBasicAttribute cStruct = (nvBasicAttribute) Marshal.PtrToStructure(structPtr, typeof(nvBasicAttribute));

      attributeId = cStruct.attributeId;
      name = cStruct.name;
      orderId = cStruct.orderId;
      // The list returned by Conversions replaces any list this object held; items are not merged.
      attributeValues = Conversions.ListFromAttributeValueArray(cStruct.attributeValues);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvBasicAttribute nvCStruct = new nvBasicAttribute();

      nvCStruct.attributeId = attributeId;
      nvCStruct.name = name;
      nvCStruct.orderId = orderId;
      // Allocates the nested array that ReleaseAttributeValueArray frees later.
      nvCStruct.attributeValues = Conversions.AttributeValueArrayFromAttributeValueList(attributeValues);
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Reads the struct back from unmanaged memory to recover the nested array pointer while the
      // block that holds it is still valid.
      nvBasicAttribute cStruct = (nvBasicAttribute) Marshal.PtrToStructure(structPtr, typeof(nvBasicAttribute));

      Conversions.ReleaseAttributeValueArray(cStruct.attributeValues);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
