using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of the result of an import file request, carrying a single url that is set only
    /// on success.
    /// </summary>
    public class ImportFileRequestResult : ResultBase
    {
        public string url { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImportFileRequestResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public ImportFileRequestResult(IntPtr structPtr)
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
            nvImportFileRequestResultStruct s = (nvImportFileRequestResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvImportFileRequestResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // url is copied only when Successful holds, so it stays null after a failed call on a
            // newly built object.
            if (Successful)
            {
                this.url = s.url;
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvImportFileRequestResultStruct s = new nvImportFileRequestResultStruct();
            s.url = this.url;
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release. Only url is written; the status fields keep their defaults.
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
