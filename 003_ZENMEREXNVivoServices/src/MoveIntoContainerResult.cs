using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	public class MoveIntoContainerResult : ResultBase
	{
		/////////////////////////////////////////////////////////////////
		// These are data fields that are only valid if Successful returns true
		// The remaining data fields are some of the most common things that an application will want to know
		// First the boundary dto's...
		public List<BusinessObjectNameAndOwnerDto> movedBusinessObjectsNameAndOwner { get; set; }
		
		/////////////////////////////////////////
		// Constructors...
		
		// This is the standard, empty constructor for the class...
		public MoveIntoContainerResult()
		{}
		
		// This constructor unpacks the data assigned to the native pointer...
		// It is used when returning values from Services for the .Net class objects
		public MoveIntoContainerResult(IntPtr structPtr)
		{
			// FromIntPtr is sealed in this class, so this call from the constructor always runs
			// the version below.
			FromIntPtr(structPtr);
		}
		
		// This function unpacks the data assigned to the native pointer...
		// It is used when returning values from Services for the .Net class objects
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			// The managed copy made here holds the nested array reference; both are consumed
			// before the method returns.
			nvMoveIntoContainerResultStruct native = (nvMoveIntoContainerResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvMoveIntoContainerResultStruct));
			
			// Unpack values that exist for all results
			ErrorCode = native.ErrorCode;
			Cancelled = native.Cancelled;
			Undoable = native.Undoable;
			RequestId = native.RequestId;
			RevisionId = native.RevisionId;

			// When the check fails movedBusinessObjectsNameAndOwner is not assigned, leaving null
			// on a new object.
			if (Successful)
			{
				// These data fields only exist on a successful operation
				movedBusinessObjectsNameAndOwner = Conversions.ListFromBusinessObjectNameAndOwnerArray(native.movedBusinessObjectsNameAndOwner);
			}
		}
		
		/////////////////////////////////////////
		// Conversion methods for passing this object to native pointer...
		
		// This function packs the data contained in the .Net class into a native object ready for passing to native services operations...
		// It is used when passing values to Services from the .Net class objects
		internal override sealed IntPtr AsStruct()
		{
			nvMoveIntoContainerResultStruct native = new nvMoveIntoContainerResultStruct();
			// Pack the values of the boundary objects
			native.movedBusinessObjectsNameAndOwner = Conversions.BusinessObjectNameAndOwnerArrayFromBusinessObjectNameAndOwnerList(movedBusinessObjectsNameAndOwner);
			
			// Now copy the struct to memory
			IntPtr pnt = Marshal.AllocHGlobal(Marshal.SizeOf(native));
			// Passing false avoids freeing references in the uninitialised block just allocated.
			Marshal.StructureToPtr(native, pnt, false);
			return pnt;
		}
		
		// This function releases the native data ready for passing back to native services operations...
		// It is used when passing values to Services from the .Net class objects
		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// The pointer must come from AllocHGlobal, such as AsStruct returns, and be released
			// once; the nested array is freed before the block that stores its reference.
			nvMoveIntoContainerResultStruct native = (nvMoveIntoContainerResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvMoveIntoContainerResultStruct));

			// First release the classes referenced by this struct
			Conversions.ReleaseBusinessObjectNameAndOwnerArray(native.movedBusinessObjectsNameAndOwner);
			
			// Now release the struct...
			Marshal.FreeHGlobal(structPtr);
		}
	}	
}
