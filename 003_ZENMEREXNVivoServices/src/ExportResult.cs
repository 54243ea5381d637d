/*
 * Maps an export result that carries a url string between its native and managed forms. FromIntPtr
 * reads the struct, copies the status fields and takes url only when Successful. AsStruct marshals
 * url into a fresh HGlobal block, which must later be freed with ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class ExportResult : ResultBase
  {

    public string url { get; set; }

    public ExportResult()
    {

    }

    public ExportResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvExportResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvExportResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // When the call is not Successful, url stays null on an object built from a pointer.
      if (Successful) {
        this.url = obj.url;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvExportResultStruct {

        url = this.url,

      };

      // The caller owns this block and must pass it to ReleaseStruct once the native side is done
      // with it.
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
