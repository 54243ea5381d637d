/*
 * Moves proxy connection settings (host, port, user name and password) between a managed object
 * and a native nvProxyProperties. AsStruct writes them into newly allocated unmanaged memory, and
 * ReleaseStruct frees that memory.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class ProxyPropertiesDto : SlayerDtoBase
  {
    public string host { get; set; }
    /// <summary>
    /// port is a plain int with no range check, so whatever value is set is passed on.
    /// </summary>
    public int port { get; set; }
    public string userName { get; set; }
    public string password { get; set; }

    public ProxyPropertiesDto()
    {
    }

    public ProxyPropertiesDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvProxyProperties cStruct = (nvProxyProperties) Marshal.PtrToStructure(structPtr, typeof(nvProxyProperties));

      host = cStruct.host;
      port = cStruct.port;
      userName = cStruct.userName;
      password = cStruct.password;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvProxyProperties nvCStruct = new nvProxyProperties();

      nvCStruct.host = host;
      nvCStruct.port = port;
      nvCStruct.userName = userName;
      nvCStruct.password = password;
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Frees the block from AsStruct; call it once for each pointer.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
