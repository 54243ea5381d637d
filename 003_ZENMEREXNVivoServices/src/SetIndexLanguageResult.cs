/*
 * Holds the result of setting the index language, which carries only the shared status fields, and
 * converts it between an unmanaged struct and this object. AsStruct returns new HGlobal memory for
 * ReleaseStruct to free.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class SetIndexLanguageResult : ResultBase
    {

        public SetIndexLanguageResult() : base() { }
        public SetIndexLanguageResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvSetIndexLanguageResultStruct resultStruct = (nvSetIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSetIndexLanguageResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

        }

        internal override sealed IntPtr AsStruct()
        {
            nvSetIndexLanguageResultStruct resultStruct = new nvSetIndexLanguageResultStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            // fDeleteOld is false since the block was just allocated and has no prior contents.
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static and declared new, so it replaces the inherited version only when called through
        /// this type.
        /// </summary>
        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
