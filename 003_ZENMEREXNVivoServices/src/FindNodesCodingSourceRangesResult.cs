using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result from finding all coding source ranges on the node.
	/// </summary>
    public class FindNodesCodingSourceRangesResult : ResultBase
	{
        /// <summary>
        /// The source ranges that the node is coded at.
        /// </summary>
        public List<string> nodeIdsCodingSourceRange { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public FindNodesCodingSourceRangesResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public FindNodesCodingSourceRangesResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvFindNodesCodingSourceRangesResultStruct dotNetStruct = (nvFindNodesCodingSourceRangesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodesCodingSourceRangesResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // The range list is built only on success. Otherwise it stays null after the IntPtr
            // constructor.
            if (Successful)
            {
                nodeIdsCodingSourceRange = Conversions.ListFromStringArray(dotNetStruct.nodeIdsCodingSourceRange);
			}
		}

		/// <summary>
		/// Status fields are not written to the struct. The array handle made here is released by
		/// ReleaseStruct, so every returned pointer must go through it.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvFindNodesCodingSourceRangesResultStruct dotNetStruct = new nvFindNodesCodingSourceRangesResultStruct();

			dotNetStruct.nodeIdsCodingSourceRange = Conversions.StringArrayFromStringList(nodeIdsCodingSourceRange);

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Reads the array handle out of the block before the block is freed. Reversing the two
			// calls would read freed memory.
			nvFindNodesCodingSourceRangesResultStruct nativeStruct = (nvFindNodesCodingSourceRangesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFindNodesCodingSourceRangesResultStruct));
			Conversions.ReleaseStringArray(nativeStruct.nodeIdsCodingSourceRange);
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
