/*
 * Passes a classification id and a list of attribute value id strings to and from a native
 * nvItemClassification. Conversions turns the id list into a native string array. ReleaseStruct
 * must therefore free that array and then the outer block.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
  public class ItemClassificationDto : SlayerDtoBase
  {
    public string classificationId { get; set; }
    public List<string> attributeValueIds { get; set; }

    public ItemClassificationDto()
    {
    }

    public ItemClassificationDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvItemClassification cStruct = (nvItemClassification) Marshal.PtrToStructure(structPtr, typeof(nvItemClassification));

      classificationId = cStruct.classificationId;
      // Conversions rebuilds the id list from the native string array, replacing any previous
      // list.
      attributeValueIds = Conversions.ListFromStringArray(cStruct.attributeValueIds);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvItemClassification nvCStruct = new nvItemClassification();

      nvCStruct.classificationId = classificationId;
      // The string array is allocated separately from the block below.
      nvCStruct.attributeValueIds = Conversions.StringArrayFromStringList(attributeValueIds);
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // The struct is read back so that ReleaseStringArray gets the array pointer while the block
      // is still valid.
      nvItemClassification cStruct = (nvItemClassification) Marshal.PtrToStructure(structPtr, typeof(nvItemClassification));

      Conversions.ReleaseStringArray(cStruct.attributeValueIds);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
