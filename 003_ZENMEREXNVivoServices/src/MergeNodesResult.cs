using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for merging two nodes on server.
	/// </summary>
	public class MergeNodesResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public MergeNodesResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public MergeNodesResult(IntPtr structPtr)
		{
			// Only the status fields exist here. PtrToStructure copies them, and structPtr is not
			// kept.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvMergeNodesResultStruct dotNetStruct = (nvMergeNodesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvMergeNodesResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		/// <summary>
		/// The struct is sent with every field at its default.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvMergeNodesResultStruct dotNetStruct = new nvMergeNodesResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false because the block holds nothing yet.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Pass only pointers from AsStruct, once each.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
