/*
 * Marshals the result of a source folder contents request across the native boundary. FromIntPtr
 * copies the common result fields from nvGetFolderContentsResultStruct and, on success, the
 * contents array as SourceFolderContentDto items, while AsStruct and ReleaseStruct form an
 * allocate-and-free pair for the reverse direction.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	public class GetFolderContentsResult : ResultBase
	{
		public List<SourceFolderContentDto> folderContents { get; set; }
		
		public GetFolderContentsResult()
		{}

		public GetFolderContentsResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetFolderContentsResultStruct native = (nvGetFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetFolderContentsResultStruct));
			ErrorCode = native.ErrorCode;
			Cancelled = native.Cancelled;
			Undoable = native.Undoable;
			RequestId = native.RequestId;
			RevisionId = native.RevisionId;
			if (Successful)
			{
				folderContents = Conversions.ListFromSourceFolderContentArray(native.folderContents);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetFolderContentsResultStruct native = new nvGetFolderContentsResultStruct();
			native.folderContents = Conversions.SourceFolderContentArrayFromSourceFolderContentList(folderContents);
			IntPtr pnt = Marshal.AllocHGlobal(Marshal.SizeOf(native));
			Marshal.StructureToPtr(native, pnt, false);
			return pnt;
		}
		
		internal static void ReleaseStruct(IntPtr structPtr)
		{			
			nvGetFolderContentsResultStruct native = (nvGetFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetFolderContentsResultStruct));
			Conversions.ReleaseSourceFolderContentArray(native.folderContents);
			Marshal.FreeHGlobal(structPtr);
		}
	}	
}
