/*
 * Marshals a list of string identifiers returned by a native call. FromIntPtr copies the status
 * fields and, on success, turns the native string array into a List<string> through Conversions.
 * AsStruct builds the native array with Conversions and writes it into a new HGlobal block.
 * ReleaseStruct frees the nested array first and the block second.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetGuidsResult : ResultBase
  {

    public System.Collections.Generic.List<string> results { get; set; }

    public GetGuidsResult()
    {

    }

    public GetGuidsResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvGetGuidsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetGuidsResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      if (Successful) {
        // On failure results is left null, so callers should check Successful before reading it.
        this.results = Conversions.ListFromStringArray(obj.results);
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvGetGuidsResultStruct {

        results = Conversions.StringArrayFromStringList(this.results),

      };

      IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
      Marshal.StructureToPtr(obj, ptr, false);
      return ptr;

    }

    internal static void ReleaseStruct(IntPtr structPtr)
    {

      // The struct is read back from the block to find the array pointer. This must happen before
      // FreeHGlobal, because the block can no longer be read once it is freed.
      Conversions.ReleaseStringArray(((nvGetGuidsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetGuidsResultStruct))).results);
      Marshal.FreeHGlobal(structPtr);

    }
  }
}
