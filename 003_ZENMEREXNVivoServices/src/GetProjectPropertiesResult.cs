/*
 * Wraps a ProjectPropertiesDto in a result that crosses the native boundary. FromIntPtr copies the
 * status fields and, on success, builds the DTO from the nested native struct. AsStruct asks the
 * DTO for its own struct and embeds it in a new HGlobal block. ReleaseStruct releases the nested
 * DTO data before it frees the outer block.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetProjectPropertiesResult : ResultBase
  {

    public ProjectPropertiesDto projectProperties { get; set; }

    public GetProjectPropertiesResult()
    {

    }

    public GetProjectPropertiesResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvGetProjectPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetProjectPropertiesResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      if (Successful) {
        // A new DTO is built on each call; on failure projectProperties stays null.
        this.projectProperties = new ProjectPropertiesDto(obj.projectProperties);
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      // projectProperties must be set before this call, because a null value throws
      // NullReferenceException here.
      var obj = new nvGetProjectPropertiesResultStruct {

        projectProperties = this.projectProperties.AsStruct(),

      };

      IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
      Marshal.StructureToPtr(obj, ptr, false);
      return ptr;

    }

    internal static void ReleaseStruct(IntPtr structPtr)
    {

      // The struct is read back to reach the nested properties, which are handed to
      // ProjectPropertiesDto.ReleaseStruct. This must run before the FreeHGlobal below, because
      // the outer block cannot be read after it is freed.
      ProjectPropertiesDto.ReleaseStruct(((nvGetProjectPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetProjectPropertiesResultStruct))).projectProperties);
      Marshal.FreeHGlobal(structPtr);

    }
  }
}
