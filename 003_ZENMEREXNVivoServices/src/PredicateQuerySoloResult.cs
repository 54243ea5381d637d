/*
 * Returns a single predicate-query record as a dictionary with string keys. FromIntPtr copies the
 * status fields and, when Successful, converts the native record with
 * Conversions.CStructToDictionary. AsStruct converts the dictionary back with
 * Conversions.DictionaryToCStruct and writes it into a new HGlobal block, which ReleaseStruct
 * frees.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class PredicateQuerySoloResult : ResultBase
  {

    /// <summary>
    /// Holds one record rather than a collection of records; it is null on an object whose call
    /// failed.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, object> result { get; set; }

    public PredicateQuerySoloResult()
    {

    }

    public PredicateQuerySoloResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvPredicateQuerySoloResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvPredicateQuerySoloResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      if (Successful) {
        // Only converted on success, so the dictionary is never built from the payload of a failed
        // call.
        this.result = Conversions.CStructToDictionary(obj.result);
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvPredicateQuerySoloResultStruct {

        result = Conversions.DictionaryToCStruct(this.result),

      };

      // The caller owns this block until it is passed to ReleaseStruct.
      IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
      Marshal.StructureToPtr(obj, ptr, false);
      return ptr;

    }

    internal static void ReleaseStruct(IntPtr structPtr)
    {

      Marshal.FreeHGlobal(structPtr);

    }
  }
}
