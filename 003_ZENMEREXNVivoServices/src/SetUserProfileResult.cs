using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for setting the user profile on server. This will not work unless the caller is either a workspace
    /// manager, or the current user is the same user whose profile is being updated.
	/// </summary>
	public class SetUserProfileResult : ResultBase
	{
		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public SetUserProfileResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public SetUserProfileResult(IntPtr structPtr)
		{
			// Copies the status fields out of structPtr. That memory is neither kept nor freed
			// here.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvSetUserProfileResultStruct dotNetStruct = (nvSetUserProfileResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSetUserProfileResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
		}

		/// <summary>
		/// There is no payload, so the block carries only default-valued status fields.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvSetUserProfileResultStruct dotNetStruct = new nvSetUserProfileResultStruct();

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Frees the block made by AsStruct. No other pointer should be passed.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
