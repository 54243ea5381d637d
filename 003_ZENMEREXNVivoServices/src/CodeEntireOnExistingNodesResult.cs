using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for creating new coding of the entire source on existing nodes.
	/// </summary>
	public class CodeEntireOnExistingNodesResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public CodeEntireOnExistingNodesResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public CodeEntireOnExistingNodesResult(IntPtr structPtr)
		{
			// PtrToStructure copies the fields, so structPtr is not retained and is not freed
			// here.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvCodeEntireOnExistingNodesResultStruct dotNetStruct = (nvCodeEntireOnExistingNodesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCodeEntireOnExistingNodesResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		/// <summary>
		/// No field is set here, so the block carries default status values.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvCodeEntireOnExistingNodesResultStruct dotNetStruct = new nvCodeEntireOnExistingNodesResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Only for pointers returned by AsStruct, which come from AllocHGlobal.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
