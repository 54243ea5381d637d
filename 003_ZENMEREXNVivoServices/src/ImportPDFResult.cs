using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of the result of importing a PDF: the new item's guid and name, set only on
    /// success.
    /// </summary>
    public class ImportPDFResult : ResultBase
    {
        public string guid { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImportPDFResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public ImportPDFResult(IntPtr structPtr)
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
            nvImportPDFResultStruct s = (nvImportPDFResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvImportPDFResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // guid and name are copied only when Successful holds, so both stay null after a
            // failed call on a newly built object.
            if (Successful)
            {
                this.guid = s.guid;
                this.name = s.name;
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvImportPDFResultStruct s = new nvImportPDFResultStruct();
            s.guid = this.guid;
            s.name = this.name;
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release. The status fields keep their defaults.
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
