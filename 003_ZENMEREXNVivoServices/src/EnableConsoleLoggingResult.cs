/*
 * Wraps the status returned for an enable-console-logging request and carries no payload. The
 * IntPtr constructor copies the five status fields from native memory. AsStruct allocates an
 * unmanaged block holding a default struct, and ReleaseStruct must free that block.
 */
namespace ZENMEREX.NVivo.Services {
  using System;
  using System.Runtime.InteropServices;
  
  public class EnableConsoleLoggingResult : ResultBase {
  
    public EnableConsoleLoggingResult() {
    }
  
    public EnableConsoleLoggingResult(IntPtr structPtr) {
      FromIntPtr(structPtr);
    }
  
    internal sealed override void FromIntPtr(IntPtr structPtr) {
      var eventData = (nvEnableConsoleLoggingResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvEnableConsoleLoggingResultStruct));
      this.ErrorCode = eventData.ErrorCode;
      this.Cancelled = eventData.Cancelled;
      this.Undoable = eventData.Undoable;
      this.RequestId = eventData.RequestId;
      this.RevisionId = eventData.RevisionId;
    }
  
    internal sealed override IntPtr AsStruct() {
      // Only a default struct is marshalled here, because the type defines no payload fields.
      var eventData = new nvEnableConsoleLoggingResultStruct();
      var structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eventData));
      Marshal.StructureToPtr(eventData, structPtr, false);
      return structPtr;
    }
  
    internal static void ReleaseStruct(IntPtr structPtr) {
      // A single FreeHGlobal is enough, since AsStruct makes one allocation.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
