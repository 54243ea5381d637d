/*
 * Moves a folder listing between the native nvGetAllFoldersResultStruct and managed code.
 * FromIntPtr reads the struct and, on success, turns its folder array into a FolderDto list, while
 * AsStruct packs that list into new unmanaged memory that ReleaseStruct later frees.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	public class GetAllFoldersResult : ResultBase
	{
		public List<FolderDto> folders { get; set; }
		
		public GetAllFoldersResult()
		{}

		public GetAllFoldersResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetAllFoldersResultStruct native = (nvGetAllFoldersResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetAllFoldersResultStruct));
			ErrorCode = native.ErrorCode;
			Cancelled = native.Cancelled;
			Undoable = native.Undoable;
			RequestId = native.RequestId;
			RevisionId = native.RevisionId;
			// Folders are read only on success; otherwise folders keeps its earlier value, which
			// is null on a new object.
			if (Successful)
			{
				folders = Conversions.ListFromFolderArray(native.folders);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetAllFoldersResultStruct native = new nvGetAllFoldersResultStruct();
			native.folders = Conversions.FolderArrayFromFolderList(folders);
			// Memory from AllocHGlobal stays with the caller until this pointer is handed to
			// ReleaseStruct.
			IntPtr pnt = Marshal.AllocHGlobal(Marshal.SizeOf(native));
			// false is passed because the block is newly allocated and holds no earlier structure
			// to clean up.
			Marshal.StructureToPtr(native, pnt, false);
			return pnt;
		}
		
		internal static void ReleaseStruct(IntPtr structPtr)
		{			
			// The struct is read back first to reach the folder array pointer, which is
			// unreachable once the block is freed.
			nvGetAllFoldersResultStruct native = (nvGetAllFoldersResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetAllFoldersResultStruct));
			Conversions.ReleaseFolderArray(native.folders);
			Marshal.FreeHGlobal(structPtr);
		}
	}	
}
