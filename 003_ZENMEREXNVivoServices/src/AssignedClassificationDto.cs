/*
 * Moves a classification and its list of assigned attribute values between managed objects and a
 * native nvAssignedClassification. In both directions the list goes through Conversions helpers.
 * As a result, AsStruct produces a struct whose attributeValues field points at a separately built
 * native array, and ReleaseStruct frees both allocations.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
  public class AssignedClassificationDto : SlayerDtoBase
  {
    public string classificationId { get; set; }
    public string name { get; set; }
    public List<AssignedAttributeValueDto> attributeValues { get; set; }

    public AssignedClassificationDto()
    {
    }

    public AssignedClassificationDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvAssignedClassification cStruct =
        (nvAssignedClassification) Marshal.PtrToStructure(structPtr, typeof(nvAssignedClassification));

      classificationId = cStruct.classificationId;
      name = cStruct.name;
      // Turning the native array into the list is left to Conversions, and the result replaces any
      // list this object held before.
      attributeValues = Conversions.ListFromAssignedAttributeValueArray(cStruct.attributeValues);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvAssignedClassification nvCStruct = new nvAssignedClassification();

      nvCStruct.classificationId = classificationId;
      nvCStruct.name = name;
      // The nested array is allocated here, apart from the outer block below, so there are two
      // allocations to free later.
      nvCStruct.attributeValues = Conversions.AssignedAttributeValueArrayFromAssignedAttributeValueList(attributeValues);
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // The struct is read back first because the nested array pointer lives inside the block; if
      // the block were freed first, that pointer could no longer be read.
      nvAssignedClassification cStruct =
        (nvAssignedClassification) Marshal.PtrToStructure(structPtr, typeof(nvAssignedClassification));

      Conversions.ReleaseAssignedAttributeValueArray(cStruct.attributeValues);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
