/*
 * Marshals the result of a memo link folder contents request. The IntPtr constructor delegates to
 * FromIntPtr, which copies the common fields and, only when Successful, converts the native memo
 * link array into a list of MemoLinkInfoDto. AsStruct builds the native struct from that list and
 * copies it to unmanaged memory, and ReleaseStruct must receive that same pointer to free both the
 * nested array and the struct.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	public class GetMemoLinkFolderContentsResult : ResultBase
	{
		public List<MemoLinkInfoDto> memoLinkFolderContents { get; set; }
		
		public GetMemoLinkFolderContentsResult()
		{}

		public GetMemoLinkFolderContentsResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetMemoLinkFolderContentsResultStruct native = (nvGetMemoLinkFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetMemoLinkFolderContentsResultStruct));
			ErrorCode = native.ErrorCode;
			Cancelled = native.Cancelled;
			Undoable = native.Undoable;
			RequestId = native.RequestId;
			RevisionId = native.RevisionId;
			if (Successful)
			{
				memoLinkFolderContents = Conversions.ListFromMemoLinkInfoArray(native.memoLinkFolderContents);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetMemoLinkFolderContentsResultStruct native = new nvGetMemoLinkFolderContentsResultStruct();
			native.memoLinkFolderContents = Conversions.MemoLinkInfoArrayFromMemoLinkInfoList(memoLinkFolderContents);
			IntPtr pnt = Marshal.AllocHGlobal(Marshal.SizeOf(native));
			Marshal.StructureToPtr(native, pnt, false);
			return pnt;
		}
		
		internal static void ReleaseStruct(IntPtr structPtr)
		{			
			nvGetMemoLinkFolderContentsResultStruct native = (nvGetMemoLinkFolderContentsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetMemoLinkFolderContentsResultStruct));
			// The nested array is released before the struct block, since its pointer is read from
			// that block.
			Conversions.ReleaseMemoLinkInfoArray(native.memoLinkFolderContents);
			Marshal.FreeHGlobal(structPtr);
		}
	}	
}
