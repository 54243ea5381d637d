/*
 * Moves a project title string between a native result struct and a managed object. FromIntPtr
 * copies the status fields and then copies the title only if Successful. AsStruct creates a struct
 * holding the title in HGlobal memory, and ReleaseStruct frees that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetProjectTitleResult : ResultBase
  {

    public string projectTitle { get; set; }

    public GetProjectTitleResult()
    {

    }

    public GetProjectTitleResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvGetProjectTitleResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetProjectTitleResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // A failed call leaves projectTitle null on a pointer-built object, not an empty string.
      if (Successful) {
        this.projectTitle = obj.projectTitle;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvGetProjectTitleResultStruct {

        projectTitle = this.projectTitle,

      };

      // Each AsStruct call must be paired with one ReleaseStruct call on the returned pointer.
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
