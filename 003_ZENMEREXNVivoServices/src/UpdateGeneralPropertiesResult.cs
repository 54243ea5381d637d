/*
 * Represents the result of updating general properties, which carries only the shared status
 * fields, and converts it between an unmanaged struct and this object. The pointer AsStruct
 * returns belongs to the caller until it is passed to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class UpdateGeneralPropertiesResult : ResultBase
    {

        public UpdateGeneralPropertiesResult() : base() { }
        /// <summary>
        /// Reads without freeing, so the caller still owns structPtr.
        /// </summary>
        public UpdateGeneralPropertiesResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvUpdateGeneralPropertiesResultStruct resultStruct = (nvUpdateGeneralPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUpdateGeneralPropertiesResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

        }

        internal override sealed IntPtr AsStruct()
        {
            nvUpdateGeneralPropertiesResultStruct resultStruct = new nvUpdateGeneralPropertiesResultStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Being static and new, this hides the inherited method; a call made through the base type
        /// would not reach it.
        /// </summary>
        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
