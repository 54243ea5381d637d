/*
 * Holds the hint stored for a project's read password. FromIntPtr reads the native struct, copies
 * the five status fields and takes hint only when Successful. AsStruct writes hint into a struct
 * in new HGlobal memory, and ReleaseStruct frees that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetReadPasswordHintResult : ResultBase
  {

    public string hint { get; set; }

    public GetReadPasswordHintResult()
    {

    }

    public GetReadPasswordHintResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvGetReadPasswordHintResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetReadPasswordHintResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // If the call failed, hint stays null, so a null hint alone does not show that no hint is
      // stored.
      if (Successful) {
        this.hint = obj.hint;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvGetReadPasswordHintResultStruct {

        hint = this.hint,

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
