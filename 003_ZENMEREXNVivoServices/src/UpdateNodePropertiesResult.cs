using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for updating node properties on server.
	/// </summary>
	public class UpdateNodePropertiesResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public UpdateNodePropertiesResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public UpdateNodePropertiesResult(IntPtr structPtr)
		{
			// The struct is copied by PtrToStructure. Freeing structPtr stays with the caller.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUpdateNodePropertiesResultStruct dotNetStruct = (nvUpdateNodePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUpdateNodePropertiesResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			// With no payload and no status assigned, every field goes out at its default.
			nvUpdateNodePropertiesResultStruct dotNetStruct = new nvUpdateNodePropertiesResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Only for pointers from AsStruct. Freeing the same pointer twice is undefined.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
