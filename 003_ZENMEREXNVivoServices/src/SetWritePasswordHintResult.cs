/*
 * Result of setting a write-password hint, carrying only the shared status fields. FromIntPtr
 * copies ErrorCode, Cancelled, Undoable, RequestId and RevisionId from the native struct. AsStruct
 * allocates an empty native struct in HGlobal memory, and ReleaseStruct frees it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class SetWritePasswordHintResult : ResultBase
  {

    public SetWritePasswordHintResult()
    {

    }

    public SetWritePasswordHintResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      // structPtr is only read here and stays owned by the caller.
      var obj = (nvSetWritePasswordHintResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSetWritePasswordHintResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

    }

    internal override sealed IntPtr AsStruct()
    {

      // No fields are set, so the marshalled struct holds only default values.
      var obj = new nvSetWritePasswordHintResultStruct {
      };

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
