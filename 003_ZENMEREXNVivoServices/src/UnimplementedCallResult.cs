/*
 * Carries the status-only result of an unimplemented call between a native struct and this object.
 * FromIntPtr copies ErrorCode, Cancelled, Undoable, RequestId and RevisionId. AsStruct writes a
 * default struct into unmanaged memory, which ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UnimplementedCallResult : ResultBase
    {

        public UnimplementedCallResult()
        {
        }

        public UnimplementedCallResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // A by-value copy; the native block at structPtr is neither changed nor released.
            nvUnimplementedCallResultStruct theStruct = (nvUnimplementedCallResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUnimplementedCallResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            // No property of this object is assigned, so every field of the struct keeps its
            // default value.
            nvUnimplementedCallResultStruct theStruct = new nvUnimplementedCallResultStruct();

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
