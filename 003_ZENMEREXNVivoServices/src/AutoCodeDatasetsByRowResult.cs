using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for autocode datasets by row on server.
	/// </summary>
    public class AutoCodeDatasetsByRowResult : ResultBase
	{
        /// <summary>
        /// The id of the node that is the root of the hierarchy that has been created.
        /// </summary>
        public string rootLocationId { get; set; }

        /// <summary>
        /// Ids of the leaf nodes that have been created.
        /// </summary>
        public List<string> leafNodeIds { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public AutoCodeDatasetsByRowResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public AutoCodeDatasetsByRowResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvAutoCodeDatasetsByRowResultStruct dotNetStruct = (nvAutoCodeDatasetsByRowResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvAutoCodeDatasetsByRowResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // On failure the ids are skipped, so they stay null when reached from the IntPtr
            // constructor.
            if (Successful)
            {
                rootLocationId = dotNetStruct.rootLocationId;
                leafNodeIds = Conversions.ListFromStringArray(dotNetStruct.leafNodeIds);
			}
		}

		/// <summary>
		/// Status fields are not copied into the struct, only the root id and leaf ids. Pair the
		/// returned pointer with ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvAutoCodeDatasetsByRowResultStruct dotNetStruct = new nvAutoCodeDatasetsByRowResultStruct();

			dotNetStruct.rootLocationId = rootLocationId;
			dotNetStruct.leafNodeIds = Conversions.StringArrayFromStringList(leafNodeIds);

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// fDeleteOld is false because freshly allocated memory has nothing to release.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// The leaf id array must be released while the block is still readable, so this comes
			// before FreeHGlobal.
			nvAutoCodeDatasetsByRowResultStruct nativeStruct = (nvAutoCodeDatasetsByRowResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvAutoCodeDatasetsByRowResultStruct));
			Conversions.ReleaseStringArray(nativeStruct.leafNodeIds);
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
