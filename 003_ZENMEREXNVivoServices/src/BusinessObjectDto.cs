/*
 * Marshals a general business object record: id, name, type code, creator, modifier, two
 * timestamps, owner and a dictionary of context data. In each direction, dates cross the boundary
 * as epoch values and the dictionary as a native structure, both through Conversions helpers.
 * AsStruct returns unmanaged memory for the record, and that memory must be passed to
 * ReleaseStruct.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class BusinessObjectDto : SlayerDtoBase
  {
    public string identifier { get; set; }
    public string name { get; set; }
    public int type { get; set; }
    public string createdBy { get; set; }
    public string modifiedBy { get; set; }
    public DateTime createdDate { get; set; }
    public DateTime modifiedDate { get; set; }
    public string ownerId { get; set; }
    /// <summary>
    /// Holds arbitrary extra values keyed by string; Conversions decides how they are represented
    /// natively.
    /// </summary>
    public Dictionary<string, Object> contextInfo { get; set; }

    public BusinessObjectDto()
    {
    }

    public BusinessObjectDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvBusinessObject cStruct = (nvBusinessObject) Marshal.PtrToStructure(structPtr, typeof(nvBusinessObject));

      identifier = cStruct.identifier;
      name = cStruct.name;
      type = cStruct.type;
      createdBy = cStruct.createdBy;
      modifiedBy = cStruct.modifiedBy;
      // The native dates are epoch values. EpochToDateTime turns them into DateTime here, and
      // DateTimeToEpoch does the reverse in AsStruct.
      createdDate = Conversions.EpochToDateTime(cStruct.createdDate);
      modifiedDate = Conversions.EpochToDateTime(cStruct.modifiedDate);
      ownerId = cStruct.ownerId;
      contextInfo = Conversions.CStructToDictionary(cStruct.contextInfo);
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvBusinessObject nvCStruct = new nvBusinessObject();

      nvCStruct.identifier = identifier;
      nvCStruct.name = name;
      nvCStruct.type = type;
      nvCStruct.createdBy = createdBy;
      nvCStruct.modifiedBy = modifiedBy;
      // The timestamps and the context dictionary are the only fields not copied as they are; each
      // goes through a Conversions helper.
      nvCStruct.createdDate = Conversions.DateTimeToEpoch(createdDate);
      nvCStruct.modifiedDate = Conversions.DateTimeToEpoch(modifiedDate);
      nvCStruct.ownerId = ownerId;
      nvCStruct.contextInfo = Conversions.DictionaryToCStruct(contextInfo);
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Frees the block that AsStruct allocated for the record.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
