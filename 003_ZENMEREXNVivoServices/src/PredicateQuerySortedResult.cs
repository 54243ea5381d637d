/*
 * Carries the results of a sorted predicate query as an untyped object. FromIntPtr copies the
 * status fields and, on success, converts the native value with Conversions.GenericToObject.
 * AsStruct converts it back with Conversions.ObjectToGeneric into a struct in new HGlobal memory,
 * which ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class PredicateQuerySortedResult : ResultBase
  {

    /// <summary>
    /// Its runtime type is whatever Conversions.GenericToObject returns.
    /// </summary>
    public object results { get; set; }

    public PredicateQuerySortedResult()
    {

    }

    public PredicateQuerySortedResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvPredicateQuerySortedResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvPredicateQuerySortedResultStruct));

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

      var obj = new nvPredicateQuerySortedResultStruct {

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
