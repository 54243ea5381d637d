using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of the result of storing an existing query result: the saved node and its name,
    /// set only on success.
    /// </summary>
    public class StoreExistingQueryResultResult : ResultBase
    {
        public string savedNode { get; set; }

        public string savedNodeName { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public StoreExistingQueryResultResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public StoreExistingQueryResultResult(IntPtr structPtr)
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
            nvStoreExistingQueryResultResultStruct s = (nvStoreExistingQueryResultResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvStoreExistingQueryResultResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // savedNode and savedNodeName are copied only when Successful holds, so both stay null
            // after a failed call on a newly built object.
            if (Successful)
            {
                this.savedNode = s.savedNode;
                this.savedNodeName = s.savedNodeName;
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvStoreExistingQueryResultResultStruct s = new nvStoreExistingQueryResultResultStruct();
            s.savedNode = this.savedNode;
            s.savedNodeName = this.savedNodeName;
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release. The status fields are not written and keep their defaults.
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
