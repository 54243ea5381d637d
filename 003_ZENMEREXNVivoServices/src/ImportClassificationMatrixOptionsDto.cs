/*
 * Moves a flat set of classification-matrix import options between managed code and an unmanaged
 * nvImportClassificationMatrixOptions struct. FromIntPtr copies every field of an unmanaged block
 * into the properties, and AsStruct copies them back into a newly allocated unmanaged block. The
 * caller owns any pointer returned by AsStruct until it is passed to ReleaseStruct, which frees
 * that block. The IntPtr constructor only reads the block it is given and leaves that memory with
 * the caller.
 */
namespace ZENMEREX.NVivo.Services
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The seventeen properties map one to one onto same-named fields of
	/// nvImportClassificationMatrixOptions. A new struct field needs a matching line in both
	/// FromIntPtr and AsStruct, or it is not carried across in that direction.
	/// </summary>
	public class ImportClassificationMatrixOptionsDto : SlayerDtoBase 
	{
		public string textEncoding { get; set; }

		public string textQuote { get; set; }

		public string textFieldSeparator { get; set; }

		public int classificationType { get; set; }

		public int textFileClassificationType { get; set; }

		public string classificationName { get; set; }

		public string existingClassificationGUID { get; set; }

		public bool createNewAttributesIfRequired { get; set; }

		public bool updateClassificationOfExistingSourceOrNode { get; set; }

		public bool replaceAttributeValues { get; set; }

		public int howAreSourceOrNodesRepresentedInFile { get; set; }

		public string guidForSourceOrNodeLocation { get; set; }

		public bool createNewSourceOrNodeIfNotExist { get; set; }

		public string attributeValueFormat_Unassigned { get; set; }

		public string attributeValueFormat_NotApplicable { get; set; }

		public string decimalSymbol { get; set; }

		public string icuDateTimeFormat { get; set; }

		public ImportClassificationMatrixOptionsDto()
		{
		}

		/// <summary>
		/// Reads structPtr straight away and does not free it, so whoever passed the pointer still
		/// owns that memory.
		/// </summary>
		public ImportClassificationMatrixOptionsDto(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}
		
		/// <summary>
		/// Marshal.PtrToStructure builds a managed copy of the block, so no property refers back to
		/// structPtr once this method returns.
		/// </summary>
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvImportClassificationMatrixOptions s = (nvImportClassificationMatrixOptions) Marshal.PtrToStructure(structPtr, typeof(nvImportClassificationMatrixOptions));
			this.textEncoding = s.textEncoding;
			this.textQuote = s.textQuote;
			this.textFieldSeparator = s.textFieldSeparator;
			this.classificationType = s.classificationType;
			this.textFileClassificationType = s.textFileClassificationType;
			this.classificationName = s.classificationName;
			this.existingClassificationGUID = s.existingClassificationGUID;
			this.createNewAttributesIfRequired = s.createNewAttributesIfRequired;
			this.updateClassificationOfExistingSourceOrNode = s.updateClassificationOfExistingSourceOrNode;
			this.replaceAttributeValues = s.replaceAttributeValues;
			this.howAreSourceOrNodesRepresentedInFile = s.howAreSourceOrNodesRepresentedInFile;
			this.guidForSourceOrNodeLocation = s.guidForSourceOrNodeLocation;
			this.createNewSourceOrNodeIfNotExist = s.createNewSourceOrNodeIfNotExist;
			this.attributeValueFormat_Unassigned = s.attributeValueFormat_Unassigned;
			this.attributeValueFormat_NotApplicable = s.attributeValueFormat_NotApplicable;
			this.decimalSymbol = s.decimalSymbol;
			this.icuDateTimeFormat = s.icuDateTimeFormat;
		}
		
		/// <summary>
		/// Fills a fresh struct from the current properties and copies it into unmanaged memory.
		/// The returned pointer must reach ReleaseStruct exactly once.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvImportClassificationMatrixOptions s;
			s = new nvImportClassificationMatrixOptions();
			s.textEncoding = this.textEncoding;
			s.textQuote = this.textQuote;
			s.textFieldSeparator = this.textFieldSeparator;
			s.classificationType = this.classificationType;
			s.textFileClassificationType = this.textFileClassificationType;
			s.classificationName = this.classificationName;
			s.existingClassificationGUID = this.existingClassificationGUID;
			s.createNewAttributesIfRequired = this.createNewAttributesIfRequired;
			s.updateClassificationOfExistingSourceOrNode = this.updateClassificationOfExistingSourceOrNode;
			s.replaceAttributeValues = this.replaceAttributeValues;
			s.howAreSourceOrNodesRepresentedInFile = this.howAreSourceOrNodesRepresentedInFile;
			s.guidForSourceOrNodeLocation = this.guidForSourceOrNodeLocation;
			s.createNewSourceOrNodeIfNotExist = this.createNewSourceOrNodeIfNotExist;
			s.attributeValueFormat_Unassigned = this.attributeValueFormat_Unassigned;
			s.attributeValueFormat_NotApplicable = this.attributeValueFormat_NotApplicable;
			s.decimalSymbol = this.decimalSymbol;
			s.icuDateTimeFormat = this.icuDateTimeFormat;
			// Marshal.SizeOf gives the unmanaged size of the struct layout, which can differ from
			// its managed size.
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			// Passing false stops StructureToPtr from first freeing old contents. A new
			// AllocHGlobal block holds arbitrary bytes, not valid pointers to free.
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}
		
		/// <summary>
		/// Frees only the single block allocated in AsStruct, using FreeHGlobal.
		/// </summary>
		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}
}
