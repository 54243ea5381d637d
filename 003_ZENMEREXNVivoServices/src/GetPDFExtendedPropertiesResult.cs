using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of a PDF's extended properties: a checksum and a password string, both set only
    /// on success.
    /// </summary>
    public class GetPDFExtendedPropertiesResult : ResultBase
    {
        public long checksum { get; set; }

        public string password { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GetPDFExtendedPropertiesResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public GetPDFExtendedPropertiesResult(IntPtr structPtr)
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
            nvGetPDFExtendedPropertiesResultStruct s = (nvGetPDFExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetPDFExtendedPropertiesResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // On failure checksum stays 0 and password stays null on a newly built object.
            if (Successful)
            {
                this.checksum = s.checksum;
                this.password = s.password;
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetPDFExtendedPropertiesResultStruct s = new nvGetPDFExtendedPropertiesResultStruct();
            s.checksum = this.checksum;
            s.password = this.password;
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release. Only the two payload fields are written; the status fields
            // keep their defaults.
            Marshal.StructureToPtr(s, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static function to release the resources held in an unmanaged structure by calling FreeHGlobal
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            // Call once for each pointer returned by AsStruct.
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
