using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for getting node summary items from server.
	/// </summary>
    public class GetNodeSummaryItemsResult : ResultBase
	{
        /// <summary>
        /// The node summary items.
        /// </summary>
        public List<NodeSummaryItemDto> nodeSummaryItems { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public GetNodeSummaryItemsResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public GetNodeSummaryItemsResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetNodeSummaryItemsResultStruct dotNetStruct = (nvGetNodeSummaryItemsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodeSummaryItemsResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            if (Successful)
            {
                // The items list is built only when Successful is true. Otherwise it stays null
                // after the IntPtr constructor.
                nodeSummaryItems = Conversions.ListFromNodeSummaryItemArray(dotNetStruct.nodeSummaryItems);
			}
		}

		/// <summary>
		/// Status fields are not carried into the struct. The item array created here belongs to
		/// the returned block until ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvGetNodeSummaryItemsResultStruct dotNetStruct = new nvGetNodeSummaryItemsResultStruct();

			dotNetStruct.nodeSummaryItems = Conversions.NodeSummaryItemArrayFromNodeSummaryItemList(nodeSummaryItems);

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			nvGetNodeSummaryItemsResultStruct nativeStruct = (nvGetNodeSummaryItemsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodeSummaryItemsResultStruct));
			// The item array must be released while the block can still be read, so this comes
			// before FreeHGlobal.
			Conversions.ReleaseNodeSummaryItemArray(nativeStruct.nodeSummaryItems);
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
