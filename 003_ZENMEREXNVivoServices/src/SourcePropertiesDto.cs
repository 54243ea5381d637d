/*
 * Copies a source's name and description between a managed object and a native nvSourceProperties.
 * AsStruct allocates unmanaged memory for the copy, and ReleaseStruct frees it.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class SourcePropertiesDto : SlayerDtoBase
  {
    public string name { get; set; }
    public string description { get; set; }

    public SourcePropertiesDto()
    {
    }

    public SourcePropertiesDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      // Only reads the native struct; freeing structPtr is left to the caller.
      nvSourceProperties cStruct = (nvSourceProperties) Marshal.PtrToStructure(structPtr, typeof(nvSourceProperties));

      name = cStruct.name;
      description = cStruct.description;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvSourceProperties nvCStruct = new nvSourceProperties();

      nvCStruct.name = name;
      nvCStruct.description = description;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // The pointer must come from AsStruct, because it is freed with FreeHGlobal.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
