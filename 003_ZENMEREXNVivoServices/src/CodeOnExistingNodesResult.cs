using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for code on existing node on server.
	/// </summary>
	public class CodeOnExistingNodesResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public CodeOnExistingNodesResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public CodeOnExistingNodesResult(IntPtr structPtr)
		{
			// The struct is copied out, and the memory behind structPtr is not kept or freed here.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvCodeOnExistingNodesResultStruct dotNetStruct = (nvCodeOnExistingNodesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCodeOnExistingNodesResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvCodeOnExistingNodesResultStruct dotNetStruct = new nvCodeOnExistingNodesResultStruct();

			// The caller owns this block and must hand it to ReleaseStruct, which frees it with
			// FreeHGlobal.
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false since the block is new and has no old contents to destroy.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
