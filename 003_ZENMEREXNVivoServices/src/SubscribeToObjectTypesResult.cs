/*
 * Marshals the reply of a subscription to several object types between a native struct and this
 * object. FromIntPtr reads the shared status fields and, only if the call succeeded,
 * subscriptionID and subscriptionKey. AsStruct writes the two outputs into a new AllocHGlobal
 * block, which must be handed to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class SubscribeToObjectTypesResult : ResultBase
    {
        #region Output Parameters

        public UInt64 subscriptionID { get; set; }

        public String subscriptionKey { get; set; }

        #endregion

        public SubscribeToObjectTypesResult()
        {
        }

        public SubscribeToObjectTypesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvSubscribeToObjectTypesResultStruct theStruct = (nvSubscribeToObjectTypesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSubscribeToObjectTypesResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            // The check follows the shared-field copy so it reflects this reply. On failure both
            // outputs keep their earlier values.
            if (Successful)
            {
                subscriptionID = theStruct.subscriptionID;
                subscriptionKey = theStruct.subscriptionKey;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvSubscribeToObjectTypesResultStruct theStruct = new nvSubscribeToObjectTypesResultStruct();

            // ErrorCode and the other shared fields are left at the struct's defaults.
            theStruct.subscriptionID = subscriptionID;
            theStruct.subscriptionKey = subscriptionKey;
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
