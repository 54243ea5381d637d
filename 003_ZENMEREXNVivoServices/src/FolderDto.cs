/*
 * Copies a folder record field by field between a managed object and a native nvFolder: id, two
 * type codes, name, a system flag and an owner id. AsStruct returns a newly allocated native copy,
 * and ReleaseStruct frees it.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class FolderDto : SlayerDtoBase
  {
    public string folderId { get; set; }
    /// <summary>
    /// typeId and contentsType are raw integer codes passed through unchanged in both directions.
    /// </summary>
    public int typeId { get; set; }
    public int contentsType { get; set; }
    public string name { get; set; }
    public bool isSystemDefined { get; set; }
    public string ownerId { get; set; }

    public FolderDto()
    {
    }

    public FolderDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvFolder cStruct = (nvFolder) Marshal.PtrToStructure(structPtr, typeof(nvFolder));

      folderId = cStruct.folderId;
      typeId = cStruct.typeId;
      contentsType = cStruct.contentsType;
      name = cStruct.name;
      isSystemDefined = cStruct.isSystemDefined;
      ownerId = cStruct.ownerId;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvFolder nvCStruct = new nvFolder();

      nvCStruct.folderId = folderId;
      nvCStruct.typeId = typeId;
      nvCStruct.contentsType = contentsType;
      nvCStruct.name = name;
      nvCStruct.isSystemDefined = isSystemDefined;
      nvCStruct.ownerId = ownerId;
      // The garbage collector does not track AllocHGlobal memory, so the returned pointer must
      // reach ReleaseStruct.
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Frees the single block, because FolderDto has no nested native members.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
