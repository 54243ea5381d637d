/*
 * Marshals a name, a description and an owner given as a nested BusinessObjectIdDto. The owner
 * travels as its own native block. FromIntPtr builds it from the inner pointer, AsStruct allocates
 * it through BusinessObjectIdDto.AsStruct, and ReleaseStruct frees it before the outer block.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GeneralPropertiesDto : SlayerDtoBase
  {
    public string name { get; set; }
    public string description { get; set; }
    public BusinessObjectIdDto ownerId { get; set; }

    public GeneralPropertiesDto()
    {
    }

    public GeneralPropertiesDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvGeneralProperties cStruct =
        (nvGeneralProperties) Marshal.PtrToStructure(structPtr, typeof(nvGeneralProperties));

      name = cStruct.name;
      description = cStruct.description;
      // cStruct.ownerId is treated as a pointer to a native business object id and read through
      // that pointer.
      ownerId = new BusinessObjectIdDto(cStruct.ownerId);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvGeneralProperties nvCStruct = new nvGeneralProperties();

      nvCStruct.name = name;
      nvCStruct.description = description;
      // ownerId must be set before AsStruct is called; if it is null, this call throws before the
      // outer block is allocated.
      nvCStruct.ownerId = ownerId.AsStruct();
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // The nested owner pointer is read out before the outer block is freed.
      nvGeneralProperties cStruct =
        (nvGeneralProperties) Marshal.PtrToStructure(structPtr, typeof(nvGeneralProperties));

      BusinessObjectIdDto.ReleaseStruct(cStruct.ownerId);
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
