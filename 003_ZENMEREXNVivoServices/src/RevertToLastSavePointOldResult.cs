/*
 * Marshals the reply of a revert-to-save-point call between a native struct and this object.
 * FromIntPtr fills the shared status fields and, only on success, isRevertedToLastSavePoint.
 * AsStruct writes that flag into a freshly allocated unmanaged struct, and the caller must free it
 * with ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class RevertToLastSavePointOldResult : ResultBase
    {
        #region Output Parameters

        public bool isRevertedToLastSavePoint { get; set; }

        #endregion

        public RevertToLastSavePointOldResult()
        {
        }

        public RevertToLastSavePointOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvRevertToLastSavePointOldResultStruct theStruct = (nvRevertToLastSavePointOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvRevertToLastSavePointOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            // Successful is read after the shared fields are assigned. On failure
            // isRevertedToLastSavePoint keeps its prior value, false for a new instance, so it
            // should be read only together with Successful.
            if (Successful)
            {
                isRevertedToLastSavePoint = theStruct.isRevertedToLastSavePoint;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvRevertToLastSavePointOldResultStruct theStruct = new nvRevertToLastSavePointOldResultStruct();

            // Only the flag is written; ErrorCode and the other shared fields stay at the struct's
            // defaults.
            theStruct.isRevertedToLastSavePoint = isRevertedToLastSavePoint;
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
