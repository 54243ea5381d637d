using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for getting the node references count and source count related to a node from server.
	/// </summary>
	public class GetNodeRelatedCountsResult : ResultBase
	{
		/// <summary>
		/// The number of node references that the specified node has.
		/// </summary>
		public int nodeReferenceCount { get; set; }

		/// <summary>
		/// The number of sources that the specified node has node references in.
		/// </summary>
		public int sourceCount { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public GetNodeRelatedCountsResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public GetNodeRelatedCountsResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetNodeRelatedCountsResultStruct dotNetStruct = (nvGetNodeRelatedCountsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodeRelatedCountsResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // Both counts are taken only on success. On failure they stay 0 for a result built
            // from a pointer, which looks the same as a node with no references, so check
            // Successful first.
            if (Successful)
            {
                nodeReferenceCount = dotNetStruct.nodeReferenceCount;
				sourceCount = dotNetStruct.sourceCount;
			}
		}

		/// <summary>
		/// The counts go into the struct; the status fields do not.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvGetNodeRelatedCountsResultStruct dotNetStruct = new nvGetNodeRelatedCountsResultStruct();

			dotNetStruct.nodeReferenceCount = nodeReferenceCount;
			dotNetStruct.sourceCount = sourceCount;

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false as there are no old contents in the new block.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Expects a pointer returned by AsStruct.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
