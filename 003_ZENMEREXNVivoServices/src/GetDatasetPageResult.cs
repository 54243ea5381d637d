using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of one page of a dataset. pageContent is an untyped object converted through
    /// Conversions.
    /// </summary>
    public class GetDatasetPageResult : ResultBase
    {
        public object pageContent { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GetDatasetPageResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public GetDatasetPageResult(IntPtr structPtr)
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
            nvGetDatasetPageResultStruct s = (nvGetDatasetPageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDatasetPageResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // On failure pageContent stays null on a newly built object.
            if (Successful)
            {
                this.pageContent = Conversions.GenericToObject(s.pageContent);
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetDatasetPageResultStruct s = new nvGetDatasetPageResultStruct();
            // The value is converted back to its unmanaged form with ObjectToGeneric, the reverse
            // of GenericToObject used in FromIntPtr.
            s.pageContent = Conversions.ObjectToGeneric(this.pageContent);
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
            // Call once for each pointer returned by AsStruct.
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
