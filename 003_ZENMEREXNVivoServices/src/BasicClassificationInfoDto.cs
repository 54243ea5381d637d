/*
 * Converts a classification and its attributes into a native nvBasicClassificationInfo and back.
 * The data is two levels deep, because each BasicAttributeDto in attributes carries its own values
 * list. The attributes list crosses the boundary through Conversions. ReleaseStruct frees the
 * attribute array and then the outer block, so it must be given a pointer built by AsStruct.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
	/// 
	/// A basic description of a classification which includes
	/// information such as the classification mainname and all its attributes 
	/// 
	///</summary>
  public class BasicClassificationInfoDto : SlayerDtoBase
  {
    public string classificationId { get; set; }
    public string name { get; set; }
    public List<BasicAttributeDto> attributes { get; set; }

    public BasicClassificationInfoDto()
    {
    }

    public BasicClassificationInfoDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvBasicClassificationInfo cStruct =
        (nvBasicClassificationInfo) Marshal.PtrToStructure(structPtr, typeof(nvBasicClassificationInfo));

      classificationId = cStruct.classificationId;
      name = cStruct.name;
      // Conversions builds the whole attribute list, replacing any list held before.
      attributes = Conversions.ListFromBasicAttributeArray(cStruct.attributes);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvBasicClassificationInfo nvCStruct = new nvBasicClassificationInfo();

      nvCStruct.classificationId = classificationId;
      nvCStruct.name = name;
      // The native attribute array is allocated here, and the struct refers to it until
      // ReleaseStruct runs.
      nvCStruct.attributes = Conversions.BasicAttributeArrayFromBasicAttributeList(attributes);
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // The struct is read back before freeing so that the attributes pointer is still reachable.
      nvBasicClassificationInfo cStruct =
        (nvBasicClassificationInfo) Marshal.PtrToStructure(structPtr, typeof(nvBasicClassificationInfo));

      Conversions.ReleaseBasicAttributeArray(cStruct.attributes);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
