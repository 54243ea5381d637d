using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Result of updating dataset column settings. It carries only the status fields from
    /// ResultBase and has no payload.
    /// </summary>
    public class UpdateDatasetColumnSettingsResult : ResultBase
    {

        /// <summary>
        /// Default constructor
        /// </summary>
        public UpdateDatasetColumnSettingsResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public UpdateDatasetColumnSettingsResult(IntPtr structPtr)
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
            nvUpdateDatasetColumnSettingsResultStruct s = (nvUpdateDatasetColumnSettingsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUpdateDatasetColumnSettingsResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            // With no payload there is nothing to guard with Successful, so only the status fields
            // are copied.
            this.RevisionId = s.RevisionId;
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvUpdateDatasetColumnSettingsResultStruct s = new nvUpdateDatasetColumnSettingsResultStruct();
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // The struct is left at its defaults because this class has no fields of its own to
            // write, and the status fields are not copied.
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
