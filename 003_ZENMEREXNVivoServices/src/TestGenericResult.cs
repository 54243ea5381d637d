/*
 * Marshals a reply whose single output is an untyped value, moving it between a native struct and
 * this object. FromIntPtr sets the shared status fields and, on success, turns the native value
 * into an Object with Conversions.GenericToObject. AsStruct does the reverse through
 * Conversions.ObjectToGeneric and returns a new unmanaged block, which the caller frees with
 * ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class TestGenericResult : ResultBase
    {
        #region Output Parameters

        public Object sameValue { get; set; }

        #endregion

        public TestGenericResult()
        {
        }

        public TestGenericResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvTestGenericResultStruct theStruct = (nvTestGenericResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvTestGenericResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            if (Successful)
            {
                // Runs only on success; otherwise sameValue keeps its earlier value, null for a
                // new instance.
                sameValue = Conversions.GenericToObject(theStruct.sameValue);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvTestGenericResultStruct theStruct = new nvTestGenericResultStruct();

            // The struct's shared status fields are not set and keep their defaults.
            theStruct.sameValue = Conversions.ObjectToGeneric(sameValue);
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
