/*
 * Wraps the result of a path lookup. FromIntPtr reads an unmanaged struct into the status fields
 * and, on success, the path string, while AsStruct marshals path back into a new HGlobal block for
 * which ReleaseStruct is the matching free.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetAbsolutePathToObjectResult : ResultBase
    {
        public string path { get; set; }

        public GetAbsolutePathToObjectResult() : base() { }
        public GetAbsolutePathToObjectResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetAbsolutePathToObjectResultStruct resultStruct = (nvGetAbsolutePathToObjectResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetAbsolutePathToObjectResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // If Successful is false the path property is not touched, so it stays null on a new
            // instance.
            if (Successful)
            {
                this.path = resultStruct.path;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetAbsolutePathToObjectResultStruct resultStruct = new nvGetAbsolutePathToObjectResultStruct();

            resultStruct.path = this.path;

            // The block is sized with Marshal.SizeOf of the struct, so StructureToPtr has exactly
            // the room its layout needs.
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
