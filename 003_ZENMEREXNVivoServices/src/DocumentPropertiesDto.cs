/*
 * Wraps a single MIME type string for transfer to and from a native nvDocumentProperties. AsStruct
 * allocates unmanaged memory, and ReleaseStruct frees it.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class DocumentPropertiesDto : SlayerDtoBase
  {
    public string mimeType { get; set; }

    public DocumentPropertiesDto()
    {
    }

    public DocumentPropertiesDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      // The native struct is read but not freed, so structPtr stays owned by whoever passed it in.
      nvDocumentProperties cStruct =
        (nvDocumentProperties) Marshal.PtrToStructure(structPtr, typeof(nvDocumentProperties));

      mimeType = cStruct.mimeType;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvDocumentProperties nvCStruct = new nvDocumentProperties();

      nvCStruct.mimeType = mimeType;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Must receive a pointer returned by AsStruct, because it frees the memory with FreeHGlobal.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
