/*
 * Converts the result of an access-level change between a native struct and a managed object. The
 * pointer constructor calls FromIntPtr, which copies the five status fields and then, only when
 * Successful, the updated level. AsStruct goes the other way into newly allocated unmanaged
 * memory, and the caller frees that memory with ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class ChangeAccessLevelResult : ResultBase
  {

    public int updatedAccessLevel { get; set; }

    public ChangeAccessLevelResult()
    {

    }

    /// <summary>
    /// The struct is only read here; structPtr stays owned by the caller and is not freed.
    /// </summary>
    public ChangeAccessLevelResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      var obj = (nvChangeAccessLevelResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvChangeAccessLevelResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // On failure updatedAccessLevel is left unchanged, which is 0 for an object made by the
      // pointer constructor.
      if (Successful) {
        this.updatedAccessLevel = obj.updatedAccessLevel;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      var obj = new nvChangeAccessLevelResultStruct {

        updatedAccessLevel = this.updatedAccessLevel,

      };

      // The size comes from the marshalled layout of the struct.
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
