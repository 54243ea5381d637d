using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  // This class is for use when we want to pass a hierarchical group of classification/attribute guids
  // from C# to C++

  public class ClassificationAttributeValuesDto : SlayerDtoBase
  {
    // The id of the classification
    public BusinessObjectIdDto classificationId { get; set; }
    // The ids of the attribute value objects that have the same classification as specified by 'classificationId'
    public List<BusinessObjectIdDto> attributeValueIds { get; set; }

    public ClassificationAttributeValuesDto()
    {
    }

    public ClassificationAttributeValuesDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvClassificationAttributeValues cStruct =
        (nvClassificationAttributeValues) Marshal.PtrToStructure(structPtr,
                                                                 typeof(nvClassificationAttributeValues));

      // classificationId is a pointer in the native struct. It is rebuilt into a new
      // BusinessObjectIdDto rather than copied.
      classificationId = new BusinessObjectIdDto(cStruct.classificationId);
      attributeValueIds = Conversions.ListFromBusinessObjectIdArray(cStruct.attributeValueIds);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvClassificationAttributeValues nvCStruct = new nvClassificationAttributeValues();

      // classificationId must be set before this call. If it is null, this throws before the array
      // or the outer block is allocated.
      nvCStruct.classificationId = classificationId.AsStruct();
      nvCStruct.attributeValueIds = Conversions.BusinessObjectIdArrayFromBusinessObjectIdList(attributeValueIds);
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      nvClassificationAttributeValues cStruct =
        (nvClassificationAttributeValues) Marshal.PtrToStructure(structPtr,
                                                                 typeof(nvClassificationAttributeValues));

      // Both nested allocations are released through pointers read from the outer struct. The
      // outer block must therefore be freed last.
      BusinessObjectIdDto.ReleaseStruct(cStruct.classificationId);
      Conversions.ReleaseBusinessObjectIdArray(cStruct.attributeValueIds);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
