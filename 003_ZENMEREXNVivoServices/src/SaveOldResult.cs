/*
 * Marshals the reply of a save call that reports isSaved, moving it between a native struct and
 * this object. FromIntPtr sets the shared status fields and copies isSaved only when Successful
 * holds. AsStruct puts isSaved into a new unmanaged block released by ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class SaveOldResult : ResultBase
    {
        #region Output Parameters

        public bool isSaved { get; set; }

        #endregion

        public SaveOldResult()
        {
        }

        public SaveOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvSaveOldResultStruct theStruct = (nvSaveOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSaveOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            // When the call failed, isSaved is not touched and stays false on an instance built by
            // the IntPtr constructor.
            if (Successful)
            {
                isSaved = theStruct.isSaved;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvSaveOldResultStruct theStruct = new nvSaveOldResultStruct();

            // The shared status fields are not copied into the struct and keep their default
            // values.
            theStruct.isSaved = isSaved;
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
