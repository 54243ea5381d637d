using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for spread coding on server.
	/// </summary>
	public class SpreadCodingResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public SpreadCodingResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public SpreadCodingResult(IntPtr structPtr)
		{
			// The pointer is read once and not retained.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvSpreadCodingResultStruct dotNetStruct = (nvSpreadCodingResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSpreadCodingResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		/// <summary>
		/// Nothing is assigned before marshalling, so every field is at its default. The caller
		/// frees the block with ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvSpreadCodingResultStruct dotNetStruct = new nvSpreadCodingResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false since the memory is newly allocated.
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
