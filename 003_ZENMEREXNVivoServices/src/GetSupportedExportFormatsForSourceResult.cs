/*
 * Passes the list of export formats a source supports, held as MIME type strings, between an
 * unmanaged struct and managed code. FromIntPtr copies the status fields and, on success, converts
 * the string array into mimeTypes. AsStruct reverses this into new unmanaged memory, and
 * ReleaseStruct frees the nested array and then the block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetSupportedExportFormatsForSourceResult : ResultBase
    {
        /// <summary>
        /// Filled only when the result is successful; otherwise it is null on a new instance.
        /// </summary>
        public List<string> mimeTypes { get; set; }

        public GetSupportedExportFormatsForSourceResult() : base() { }
        public GetSupportedExportFormatsForSourceResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetSupportedExportFormatsForSourceResultStruct resultStruct = (nvGetSupportedExportFormatsForSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetSupportedExportFormatsForSourceResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            if (Successful)
            {

                this.mimeTypes = Conversions.ListFromStringArray(resultStruct.mimeTypes);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetSupportedExportFormatsForSourceResultStruct resultStruct = new nvGetSupportedExportFormatsForSourceResultStruct();

            // The array built by Conversions belongs to the returned block and is released only
            // through ReleaseStruct.
            resultStruct.mimeTypes = Conversions.StringArrayFromStringList(this.mimeTypes);

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {
            // The struct must be read back before freeing so that the mimeTypes array pointer is
            // still reachable.
            nvGetSupportedExportFormatsForSourceResultStruct resultStruct = (nvGetSupportedExportFormatsForSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetSupportedExportFormatsForSourceResultStruct));

            
            Conversions.ReleaseStringArray(resultStruct.mimeTypes);
            
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
