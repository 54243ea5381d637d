/*
 * Carries the results of a range predicate query as an untyped object. FromIntPtr copies the
 * status fields and, on success, converts the native value through Conversions.GenericToObject.
 * AsStruct converts it back with Conversions.ObjectToGeneric and writes the struct into new
 * HGlobal memory, which ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class PredicateQueryRangeResult : ResultBase
  {

    /// <summary>
    /// Its runtime type is whatever Conversions.GenericToObject returns.
    /// </summary>
    public object results { get; set; }

    public PredicateQueryRangeResult()
    {

    }

    public PredicateQueryRangeResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvPredicateQueryRangeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvPredicateQueryRangeResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      if (Successful) {
        // On failure results stays null on a pointer-built object.
        this.results = Conversions.GenericToObject(obj.results);
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvPredicateQueryRangeResultStruct {

        results = Conversions.ObjectToGeneric(this.results),

      };

      // The caller must hand this pointer to ReleaseStruct once it is finished with it.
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
