/*
 * Holds what a project reports about its passwords: whether a read password and a write password
 * are set, and the hint for each. FromIntPtr copies the status fields and then all four payload
 * values, but only when Successful. AsStruct copies the four values into a new native struct in
 * HGlobal memory, and ReleaseStruct releases that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class GetPasswordSpecificationsResult : ResultBase
  {

    public bool hasReadPassword { get; set; }

    public bool hasWritePassword { get; set; }

    public string readPasswordHint { get; set; }

    public string writePasswordHint { get; set; }

    public GetPasswordSpecificationsResult()
    {

    }

    public GetPasswordSpecificationsResult(IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(IntPtr structPtr)
    {

      // The caller keeps ownership of structPtr; nothing is freed here.
      var obj = (nvGetPasswordSpecificationsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetPasswordSpecificationsResultStruct));

      this.ErrorCode = obj.ErrorCode;
      this.Cancelled = obj.Cancelled;
      this.Undoable = obj.Undoable;
      this.RequestId = obj.RequestId;
      this.RevisionId = obj.RevisionId;

      // On failure both flags stay false and both hints stay null on a pointer-built object, so a
      // false flag alone cannot be read as meaning no password is set.
      if (Successful) {
        this.hasReadPassword = obj.hasReadPassword;
        this.hasWritePassword = obj.hasWritePassword;
        this.readPasswordHint = obj.readPasswordHint;
        this.writePasswordHint = obj.writePasswordHint;
      }

    }

    internal override sealed IntPtr AsStruct()
    {

      // Only the four payload fields are assigned here, so the struct's status fields stay at
      // their defaults.
      var obj = new nvGetPasswordSpecificationsResultStruct {

        hasReadPassword = this.hasReadPassword,
        hasWritePassword = this.hasWritePassword,
        readPasswordHint = this.readPasswordHint,
        writePasswordHint = this.writePasswordHint,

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
