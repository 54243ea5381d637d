/*
 * Reports whether a supplied write password matched. FromIntPtr copies the status fields and
 * copies the match flag only when Successful. AsStruct puts the flag into a struct in new HGlobal
 * memory, which ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class MatchesWritePasswordResult : ResultBase
  {

    public bool match { get; set; }

    public MatchesWritePasswordResult()
    {

    }

    public MatchesWritePasswordResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      // The caller keeps ownership of structPtr.
      var obj = (nvMatchesWritePasswordResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvMatchesWritePasswordResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // When the call is not Successful, match stays false, which is the same value as a real
      // mismatch, so check Successful before trusting it.
      if (Successful) {
        this.match = obj.match;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvMatchesWritePasswordResultStruct {

        match = this.match,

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
