using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of a document's extended properties, wrapped in a DocumentPropertiesDto.
    /// </summary>
    public class GetDocumentExtendedPropertiesResult : ResultBase
    {
        public DocumentPropertiesDto properties { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GetDocumentExtendedPropertiesResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public GetDocumentExtendedPropertiesResult(IntPtr structPtr)
        {
            // The caller keeps ownership of structPtr. This constructor only reads through it and
            // never frees it.
            FromIntPtr(structPtr);
        }

        /// <summary>
        /// Creates an object from an unmanaged code structure
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            //pinvoke struct
            nvGetDocumentExtendedPropertiesResultStruct s = (nvGetDocumentExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDocumentExtendedPropertiesResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // On failure properties stays null on a newly built object.
            if (Successful)
            {
                this.properties = new DocumentPropertiesDto(s.properties);
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetDocumentExtendedPropertiesResultStruct s = new nvGetDocumentExtendedPropertiesResultStruct();
            // properties must not be null here, or this call throws. That is the case after an
            // unsuccessful FromIntPtr on a newly built object.
            s.properties = this.properties.AsStruct();
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release.
            Marshal.StructureToPtr(s, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static function to release the resources held in an unmanaged structure by calling FreeHGlobal
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            // The struct is read back so that the nested properties block is released through
            // DocumentPropertiesDto before the outer block is freed.
            nvGetDocumentExtendedPropertiesResultStruct s = (nvGetDocumentExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDocumentExtendedPropertiesResultStruct));
            DocumentPropertiesDto.ReleaseStruct(s.properties);
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
