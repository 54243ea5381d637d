/*
 * Carries a query's extended properties across interop. On success FromIntPtr wraps the nested
 * struct in a QueryExtendedPropertiesDto, and AsStruct embeds that DTO's own struct form in a new
 * HGlobal block. ReleaseStruct reads the block back so the DTO can release its nested data before
 * the block itself is freed.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetQueryExtendedPropertiesResult : ResultBase
    {
        public QueryExtendedPropertiesDto queryExtendedProperties { get; set; }

        public GetQueryExtendedPropertiesResult() : base() { }
        public GetQueryExtendedPropertiesResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetQueryExtendedPropertiesResultStruct resultStruct = (nvGetQueryExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetQueryExtendedPropertiesResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            if (Successful)
            {

                // This is built only on success, so queryExtendedProperties is null after a failed
                // call on a new instance.
                this.queryExtendedProperties = new QueryExtendedPropertiesDto(resultStruct.queryExtendedProperties);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetQueryExtendedPropertiesResultStruct resultStruct = new nvGetQueryExtendedPropertiesResultStruct();

            // Throws NullReferenceException if queryExtendedProperties is null, as it is after a
            // failed FromIntPtr or on a default-constructed object.
            resultStruct.queryExtendedProperties = this.queryExtendedProperties.AsStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {
            nvGetQueryExtendedPropertiesResultStruct resultStruct = (nvGetQueryExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetQueryExtendedPropertiesResultStruct));

            
            // Runs before FreeHGlobal because the nested data is reached through the block being
            // freed.
            QueryExtendedPropertiesDto.ReleaseStruct(resultStruct.queryExtendedProperties);
            
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
