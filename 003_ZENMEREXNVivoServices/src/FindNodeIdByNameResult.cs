using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result from finding a node id by its name.
	/// </summary>
    public class FindNodeIdByNameResult : ResultBase
	{
        /// <summary>
        /// The id of the node that was found.
        /// </summary>
        public string nodeId { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public FindNodeIdByNameResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public FindNodeIdByNameResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvFindNodeIdByNameResultStruct dotNetStruct = (nvFindNodeIdByNameResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodeIdByNameResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // When the lookup is not Successful, nodeId is left untouched, which is null for a
            // result built from a pointer.
            if (Successful)
            {
                nodeId = dotNetStruct.nodeId;
			}
		}

		/// <summary>
		/// Only nodeId is written; the status fields keep struct defaults.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvFindNodeIdByNameResultStruct dotNetStruct = new nvFindNodeIdByNameResultStruct();

			dotNetStruct.nodeId = nodeId;

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// fDeleteOld is false because the memory was just allocated.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Call once per pointer returned by AsStruct.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
