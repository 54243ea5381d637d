using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result from finding all coding sources on the node.
	/// </summary>
    public class FindNodesCodingSourceResult : ResultBase
	{
        /// <summary>
        /// The sources that the node is coded at.
        /// </summary>
        public List<CodingNodesIdDto> codingNodes { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public FindNodesCodingSourceResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public FindNodesCodingSourceResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvFindNodesCodingSourceResultStruct dotNetStruct = (nvFindNodesCodingSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodesCodingSourceResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            if (Successful)
            {
                // codingNodes is filled only when Successful is true. Otherwise it stays null
                // after the IntPtr constructor.
                codingNodes = Conversions.ListFromCodingNodesIdArray(dotNetStruct.codingNodes);
			}
		}

		/// <summary>
		/// Only codingNodes is marshalled, and the status fields stay at defaults. Pair the result
		/// with ReleaseStruct to free the array and the block.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvFindNodesCodingSourceResultStruct dotNetStruct = new nvFindNodesCodingSourceResultStruct();

			dotNetStruct.codingNodes = Conversions.CodingNodesIdArrayFromCodingNodesIdList(codingNodes);

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// The array handle is inside the block, so it is read and released before FreeHGlobal.
			nvFindNodesCodingSourceResultStruct nativeStruct = (nvFindNodesCodingSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodesCodingSourceResultStruct));
			Conversions.ReleaseCodingNodesIdArray(nativeStruct.codingNodes);
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
