/*
 * Marshals the result of a node folder contents request between
 * nvGetNodeFolderContentsResultStruct and a managed list of NodeFolderContentDto. Reading goes
 * through FromIntPtr, and writing goes through AsStruct, whose returned pointer is freed by
 * ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	public class GetNodeFolderContentsResult : ResultBase
	{
		public List<NodeFolderContentDto> folderContents { get; set; }
		
		public GetNodeFolderContentsResult()
		{}

		public GetNodeFolderContentsResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetNodeFolderContentsResultStruct native = (nvGetNodeFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodeFolderContentsResultStruct));
			ErrorCode = native.ErrorCode;
			Cancelled = native.Cancelled;
			Undoable = native.Undoable;
			RequestId = native.RequestId;
			RevisionId = native.RevisionId;
			// When Successful is false the contents array is not read, so folderContents stays
			// null on a newly constructed result.
			if (Successful)
			{
				folderContents = Conversions.ListFromNodeFolderContentArray(native.folderContents);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetNodeFolderContentsResultStruct native = new nvGetNodeFolderContentsResultStruct();
			native.folderContents = Conversions.NodeFolderContentArrayFromNodeFolderContentList(folderContents);
			IntPtr pnt = Marshal.AllocHGlobal(Marshal.SizeOf(native));
			Marshal.StructureToPtr(native, pnt, false);
			// The returned block holds a struct that references a separately converted array, so
			// ReleaseStruct frees both together.
			return pnt;
		}
		
		internal static void ReleaseStruct(IntPtr structPtr)
		{			
			nvGetNodeFolderContentsResultStruct native = (nvGetNodeFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetNodeFolderContentsResultStruct));
			Conversions.ReleaseNodeFolderContentArray(native.folderContents);
			Marshal.FreeHGlobal(structPtr);
		}
	}	
}
