/*
 * Carries a source's format code, its raw bytes and, for text-only sources, its plain text across
 * the native boundary. Conversions turns the byte array into a native buffer and back. AsStruct
 * returns unmanaged memory that must be freed with ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class DataSourceDto : SlayerDtoBase
  {
    // Source format type defined with enum type nvExternalSourceType
    public int type { get; set; }
    public byte[] buffer { get; set; } // Raw data
    public string plainText { get; set; } // Plain text for text-only sources

    public DataSourceDto()
    {
    }

    public DataSourceDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvDataSource cStruct = (nvDataSource) Marshal.PtrToStructure(structPtr, typeof(nvDataSource));

      type = cStruct.type;
      // Conversions turns the native buffer into a managed byte array.
      buffer = Conversions.BufferToByteArray(cStruct.buffer);
      plainText = cStruct.plainText;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvDataSource nvCStruct = new nvDataSource();

      nvCStruct.type = type;
      // The raw bytes are the only field that needs a helper; type and plainText are assigned as
      // they are.
      nvCStruct.buffer = Conversions.ByteArrayToBuffer(buffer);
      nvCStruct.plainText = plainText;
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
