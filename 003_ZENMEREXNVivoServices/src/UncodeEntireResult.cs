using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for uncode entire on server.
	/// </summary>
	public class UncodeEntireResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public UncodeEntireResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public UncodeEntireResult(IntPtr structPtr)
		{
			// Status is copied out of structPtr. This object never owns that memory.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUncodeEntireResultStruct dotNetStruct = (nvUncodeEntireResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUncodeEntireResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			// Left entirely at defaults, including the status fields.
			nvUncodeEntireResultStruct dotNetStruct = new nvUncodeEntireResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// fDeleteOld is false: there are no prior contents to destroy.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Releases only blocks made by AsStruct.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
