/*
 * Represents the result of updating a query's extended properties. FromIntPtr reads only the
 * shared status fields, and AsStruct allocates a fresh HGlobal block for the struct that
 * ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class UpdateQueryExtendedPropertiesResult : ResultBase
    {

        public UpdateQueryExtendedPropertiesResult() : base() { }
        /// <summary>
        /// Does not free structPtr; releasing that memory remains the caller's job.
        /// </summary>
        public UpdateQueryExtendedPropertiesResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvUpdateQueryExtendedPropertiesResultStruct resultStruct = (nvUpdateQueryExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUpdateQueryExtendedPropertiesResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

        }

        internal override sealed IntPtr AsStruct()
        {
            nvUpdateQueryExtendedPropertiesResultStruct resultStruct = new nvUpdateQueryExtendedPropertiesResultStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            // fDeleteOld is false because the freshly allocated block holds nothing that needs
            // destroying first.
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
