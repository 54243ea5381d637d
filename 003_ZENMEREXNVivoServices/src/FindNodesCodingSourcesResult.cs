using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result from finding all coding sources on the node.
	/// </summary>
    public class FindNodesCodingSourcesResult : ResultBase
	{
        /// <summary>
        /// The sources that the node is coded at.
        /// </summary>
        public List<string> nodeIds { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public FindNodesCodingSourcesResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public FindNodesCodingSourcesResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvFindNodesCodingSourcesResultStruct dotNetStruct = (nvFindNodesCodingSourcesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodesCodingSourcesResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            if (Successful)
            {
                // On failure nodeIds is not read and stays null for a result built from a pointer.
                nodeIds = Conversions.ListFromStringArray(dotNetStruct.nodeIds);
			}
		}

		/// <summary>
		/// Writes nodeIds only, leaving the status fields at defaults. The caller owns the block
		/// until ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvFindNodesCodingSourcesResultStruct dotNetStruct = new nvFindNodesCodingSourcesResultStruct();

			dotNetStruct.nodeIds = Conversions.StringArrayFromStringList(nodeIds);

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false because the new block has no earlier contents to free.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Must run before FreeHGlobal, which would leave the array handle unreachable.
			nvFindNodesCodingSourcesResultStruct nativeStruct = (nvFindNodesCodingSourcesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodesCodingSourcesResultStruct));
			Conversions.ReleaseStringArray(nativeStruct.nodeIds);
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
