/*
 * Copies an item's name, description and owner id string to and from a native
 * nvItemGeneralProperties. Here the owner is a plain string, so no nested block is involved and
 * ReleaseStruct frees only one allocation. NodeDto embeds this type as a nested pointer.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class ItemGeneralPropertiesDto : SlayerDtoBase
  {
    public string name { get; set; }
    public string description { get; set; }
    public string ownerId { get; set; }

    public ItemGeneralPropertiesDto()
    {
    }

    public ItemGeneralPropertiesDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvItemGeneralProperties cStruct =
        (nvItemGeneralProperties) Marshal.PtrToStructure(structPtr, typeof(nvItemGeneralProperties));

      name = cStruct.name;
      description = cStruct.description;
      // ownerId stays a string here; no id object is built from it.
      ownerId = cStruct.ownerId;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvItemGeneralProperties nvCStruct = new nvItemGeneralProperties();

      nvCStruct.name = name;
      nvCStruct.description = description;
      nvCStruct.ownerId = ownerId;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
