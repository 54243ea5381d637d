/*
 * Carries a resource url returned by a native call. FromIntPtr copies the five status fields from
 * the native struct and copies url only when Successful. AsStruct writes url into a struct in
 * freshly allocated HGlobal memory, and ReleaseStruct frees that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetResourceURLResult : ResultBase
  {

    public string url { get; set; }

    public GetResourceURLResult()
    {

    }

    public GetResourceURLResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      // structPtr is only read here and stays owned by the caller.
      var obj = (nvGetResourceURLResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetResourceURLResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // On failure url remains null on an object built from a pointer.
      if (Successful) {
        this.url = obj.url;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvGetResourceURLResultStruct {

        url = this.url,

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
