/*
 * Carries the outcome of a create-query call across the managed/unmanaged boundary. FromIntPtr
 * copies the shared status fields and, on success, the query id and name; AsStruct writes those
 * two strings into fresh HGlobal memory that ReleaseStruct later frees.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class CreateQueryResult : ResultBase
    {
        public string queryId { get; set; }
        public string queryName { get; set; }

        public CreateQueryResult() : base() { }
        public CreateQueryResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvCreateQueryResultStruct resultStruct = (nvCreateQueryResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateQueryResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // On failure queryId and queryName are not assigned, so a new instance keeps them
            // null.
            if (Successful)
            {
                this.queryId = resultStruct.queryId;
                this.queryName = resultStruct.queryName;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvCreateQueryResultStruct resultStruct = new nvCreateQueryResultStruct();

            resultStruct.queryId = this.queryId;
            resultStruct.queryName = this.queryName;

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            // fDeleteOld is false because the block is newly allocated and has no old contents to
            // destroy.
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
