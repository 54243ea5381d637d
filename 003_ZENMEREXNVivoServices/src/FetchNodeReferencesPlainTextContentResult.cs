using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for fetching node references plain text content from server.
	/// </summary>
    public class FetchNodeReferencesPlainTextContentResult : ResultBase
	{
        /// <summary>
        /// The url where the node references may be found. This is not a web URL, it is a scheme (see FileDownloadApi)
        /// specific to NVivo server, and which is returned as a result of requesting a search result (such as from
        /// GetNodeTextSearchResults).
        /// </summary>
        public string url { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public FetchNodeReferencesPlainTextContentResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public FetchNodeReferencesPlainTextContentResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvFetchNodeReferencesPlainTextContentResultStruct dotNetStruct = (nvFetchNodeReferencesPlainTextContentResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvFetchNodeReferencesPlainTextContentResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // url is copied only when Successful is true. A failed fetch leaves it null in a
            // result built from a pointer.
            if (Successful)
            {
                url = dotNetStruct.url;
			}
		}

		/// <summary>
		/// Copies url but none of the status fields into the struct. The returned pointer must go
		/// back through ReleaseStruct.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvFetchNodeReferencesPlainTextContentResultStruct dotNetStruct = new nvFetchNodeReferencesPlainTextContentResultStruct();

			dotNetStruct.url = url;

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false: the freshly allocated block holds nothing to free first.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Pairs with the AllocHGlobal in AsStruct.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
