using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
	/// Result for getting the current user role level on server.
	/// </summary>
	public class GetUserRoleLevelResult : ResultBase
	{
		/// <summary>
		/// The role of the current user.
		/// </summary>
		public int userRoleLevel { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public GetUserRoleLevelResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public GetUserRoleLevelResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetUserRoleLevelResultStruct dotNetStruct = (nvGetUserRoleLevelResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetUserRoleLevelResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // On failure userRoleLevel keeps 0 for a result built from a pointer. A 0 here does
            // not by itself mean the call succeeded, so check Successful before using it.
            if (Successful)
            {
                userRoleLevel = dotNetStruct.userRoleLevel;
			}
		}

		/// <summary>
		/// Only userRoleLevel is copied in; the status fields keep defaults.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvGetUserRoleLevelResultStruct dotNetStruct = new nvGetUserRoleLevelResultStruct();

			dotNetStruct.userRoleLevel = userRoleLevel;

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false: the block is newly allocated.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// For pointers returned by AsStruct only.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
