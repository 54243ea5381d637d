/*
 * Carries a project identifier string across the native boundary. FromIntPtr reads the struct,
 * copies the five status fields and copies the identifier only if Successful. AsStruct writes the
 * identifier into a struct in newly allocated HGlobal memory, which ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetProjectIdentifierResult : ResultBase
  {

    public string projectIdentifier { get; set; }

    public GetProjectIdentifierResult()
    {

    }

    public GetProjectIdentifierResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      // PtrToStructure copies the data; structPtr is not freed here and stays owned by the caller.
      var obj = (nvGetProjectIdentifierResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetProjectIdentifierResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // On failure projectIdentifier stays null on an object created from a pointer.
      if (Successful) {
        this.projectIdentifier = obj.projectIdentifier;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvGetProjectIdentifierResultStruct {

        projectIdentifier = this.projectIdentifier,

      };

      // Every pointer returned by AsStruct must be given to ReleaseStruct exactly once.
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
