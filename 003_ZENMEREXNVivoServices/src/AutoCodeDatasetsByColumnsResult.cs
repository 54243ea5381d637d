using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for autocode datasets by columns on server.
	/// </summary>
    public class AutoCodeDatasetsByColumnsResult : ResultBase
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
		public AutoCodeDatasetsByColumnsResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public AutoCodeDatasetsByColumnsResult(IntPtr structPtr)
		{
			// PtrToStructure copies the struct out, and structPtr is neither kept nor freed here.
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvAutoCodeDatasetsByColumnsResultStruct dotNetStruct = (nvAutoCodeDatasetsByColumnsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvAutoCodeDatasetsByColumnsResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // The ids are read only when Successful is true. Otherwise they keep their prior
            // values, which are null when built by the IntPtr constructor.
            if (Successful)
            {
                rootLocationId = dotNetStruct.rootLocationId;
                leafNodeIds = Conversions.ListFromStringArray(dotNetStruct.leafNodeIds);
			}
		}

		/// <summary>
		/// Only the payload is written, and the status fields stay at struct defaults. The caller
		/// owns the returned block and frees it with ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvAutoCodeDatasetsByColumnsResultStruct dotNetStruct = new nvAutoCodeDatasetsByColumnsResultStruct();

			dotNetStruct.rootLocationId = rootLocationId;
			dotNetStruct.leafNodeIds = Conversions.StringArrayFromStringList(leafNodeIds);

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false: the block is fresh from AllocHGlobal and holds no old fields to free.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Read back before FreeHGlobal, since the array handle lives inside the block.
			nvAutoCodeDatasetsByColumnsResultStruct nativeStruct = (nvAutoCodeDatasetsByColumnsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvAutoCodeDatasetsByColumnsResultStruct));
			Conversions.ReleaseStringArray(nativeStruct.leafNodeIds);
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
