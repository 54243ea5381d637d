using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for uncode on server.
	/// </summary>
	public class UncodeResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public UncodeResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public UncodeResult(IntPtr structPtr)
		{
			// structPtr must point to an nvUncodeResultStruct. Its fields are copied and the
			// pointer is dropped.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUncodeResultStruct dotNetStruct = (nvUncodeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUncodeResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			// No field is set, so all status values in the block are defaults.
			nvUncodeResultStruct dotNetStruct = new nvUncodeResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Pair with the AllocHGlobal in AsStruct, once per pointer.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
