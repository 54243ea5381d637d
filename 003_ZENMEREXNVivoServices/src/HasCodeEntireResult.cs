using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result from finding whether this source has any code entire on an existing node or will it have code entire when
    /// it is finished, is being coded on a new node about to be created.
	/// </summary>
	public class HasCodeEntireResult : ResultBase
	{
		/// <summary>
		/// True if there is a code entire to the node, or in case of a new node, if there could be some.
		/// </summary>
		public bool hasCodeEntire { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public HasCodeEntireResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public HasCodeEntireResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvHasCodeEntireResultStruct dotNetStruct = (nvHasCodeEntireResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvHasCodeEntireResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // hasCodeEntire is read only on success. A failed call leaves it false, the same as a
            // real "no", so check Successful first.
            if (Successful)
            {
                hasCodeEntire = dotNetStruct.hasCodeEntire;
			}
		}

		/// <summary>
		/// Writes hasCodeEntire without any status fields. The returned pointer is the caller's to
		/// free through ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvHasCodeEntireResultStruct dotNetStruct = new nvHasCodeEntireResultStruct();

			dotNetStruct.hasCodeEntire = hasCodeEntire;

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Matches the AllocHGlobal in AsStruct.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
