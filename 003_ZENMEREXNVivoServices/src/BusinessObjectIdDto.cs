using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  /// <summary>
  /// Pairs the persistent guid with the project-local rid. Both are copied unchanged across the
  /// native boundary.
  /// </summary>
  public class BusinessObjectIdDto : SlayerDtoBase
  {
    /// <summary>
    /// A string used to identify a business object. This is an NVivo globally unique alphanumeric ID,
    /// unlike the ulong 'Id' which is used within a project only.
    /// <para>
    ///   For example: "CD72A59N1TQ"
    /// </para>
    /// </summary>
    public string guid { get; set; }
    /// <summary>
    /// A ulong used to identify a business object within a project. This is provided by the project and may be stored
    /// to help optimise later calls to the project, but will not be valid between projects nor between sessions.
    /// You should continue to use the 'Guid' to identify the object between sessions.
    /// </summary>
    public ulong rid { get; set; }

    public BusinessObjectIdDto()
    {
    }

    public BusinessObjectIdDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvBusinessObjectId cStruct =
        (nvBusinessObjectId) Marshal.PtrToStructure(structPtr, typeof(nvBusinessObjectId));

      guid = cStruct.guid;
      rid = cStruct.rid;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvBusinessObjectId nvCStruct = new nvBusinessObjectId();

      nvCStruct.guid = guid;
      nvCStruct.rid = rid;
      // GeneralPropertiesDto and ClassificationAttributeValuesDto embed this pointer in their own
      // struct and free it through ReleaseStruct.
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Frees only this block, since no field is read back first.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
