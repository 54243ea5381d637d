/*
 * Marshals the result of a structure-export call, whose one output is the dot string, between a
 * native struct and managed properties. FromIntPtr fills the shared status fields and copies dot
 * only when the call succeeded. AsStruct packs dot into a new unmanaged block, which ReleaseStruct
 * frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class GetCurrentStructureAsDotFileResult : ResultBase
    {
        #region Output Parameters

        public String dot { get; set; }

        #endregion

        public GetCurrentStructureAsDotFileResult()
        {
        }

        public GetCurrentStructureAsDotFileResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetCurrentStructureAsDotFileResultStruct theStruct = (nvGetCurrentStructureAsDotFileResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetCurrentStructureAsDotFileResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            if (Successful)
            {
                // This copy is skipped on failure, so dot stays null on an instance built from a
                // failed reply.
                dot = theStruct.dot;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetCurrentStructureAsDotFileResultStruct theStruct = new nvGetCurrentStructureAsDotFileResultStruct();

            // How this string is laid out in unmanaged memory depends on the marshaling attributes
            // of nvGetCurrentStructureAsDotFileResultStruct.
            theStruct.dot = dot;
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(theStruct));
            Marshal.StructureToPtr(theStruct, structPtr, false);
            return structPtr;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
