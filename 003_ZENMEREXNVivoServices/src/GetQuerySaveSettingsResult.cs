/*
 * Converts query save settings between unmanaged and managed form. On success FromIntPtr wraps the
 * nested struct in a QuerySaveSettingsDto. AsStruct embeds that DTO's struct form in a new HGlobal
 * block, and ReleaseStruct releases the nested settings through the DTO before freeing the block.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetQuerySaveSettingsResult : ResultBase
    {
        public QuerySaveSettingsDto querySaveSettings { get; set; }

        public GetQuerySaveSettingsResult() : base() { }
        public GetQuerySaveSettingsResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetQuerySaveSettingsResultStruct resultStruct = (nvGetQuerySaveSettingsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetQuerySaveSettingsResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            if (Successful)
            {

                // Skipped on failure, leaving querySaveSettings null on a new instance.
                this.querySaveSettings = new QuerySaveSettingsDto(resultStruct.querySaveSettings);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetQuerySaveSettingsResultStruct resultStruct = new nvGetQuerySaveSettingsResultStruct();

            // A null querySaveSettings, for example on a default-constructed object, makes this
            // line throw NullReferenceException.
            resultStruct.querySaveSettings = this.querySaveSettings.AsStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {
            // The block is read back first, since the nested settings can only be found through
            // it.
            nvGetQuerySaveSettingsResultStruct resultStruct = (nvGetQuerySaveSettingsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetQuerySaveSettingsResultStruct));

            
            QuerySaveSettingsDto.ReleaseStruct(resultStruct.querySaveSettings);
            
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
