using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of the result of creating shortcuts, holding a list of ids that is filled only
    /// on success.
    /// </summary>
    public class CreateShortcutsResult : ResultBase
    {
        public List<string> businessObjectIds { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CreateShortcutsResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public CreateShortcutsResult(IntPtr structPtr)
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
            nvCreateShortcutsResultStruct s = (nvCreateShortcutsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateShortcutsResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // On failure businessObjectIds stays null on a newly built object, so callers must
            // check Successful first.
            if (Successful)
            {
                this.businessObjectIds = Conversions.ListFromStringArray(s.businessObjectIds);
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvCreateShortcutsResultStruct s = new nvCreateShortcutsResultStruct();
            // The array built here is owned by the returned block and is released by
            // ReleaseStruct.
            s.businessObjectIds = Conversions.StringArrayFromStringList(this.businessObjectIds);
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            Marshal.StructureToPtr(s, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static function to release the resources held in an unmanaged structure by calling FreeHGlobal
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            // The struct is read back before freeing so that the nested array pointer is still
            // reachable. Freeing the outer block first would leave that array allocated with
            // nothing pointing to it.
            nvCreateShortcutsResultStruct s = (nvCreateShortcutsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateShortcutsResultStruct));
            Conversions.ReleaseStringArray(s.businessObjectIds);
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
