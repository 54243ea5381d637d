/*
 * Converts query-related settings between managed DTO classes and the native nv structures a
 * native layer reads and writes. Each DTO derives from SlayerDtoBase and has three routes. A
 * constructor taking a pointer calls FromIntPtr to copy fields out of native memory. AsStruct
 * builds the native struct and copies it into a fresh HGlobal block. A static ReleaseStruct frees
 * such a block. Composite DTOs nest: their AsStruct stores the pointers returned by the children's
 * AsStruct, and their ReleaseStruct reads the block back to free those children first. The caller
 * owns each AsStruct pointer until it passes it to the same type's ReleaseStruct.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
#region  Reach Option Settings
/// <summary>
/// Holds a general reach level plus a list of custom reach options. It is embedded by pointer in
/// both CodingSearchOperatorDto and QueryExtendedPropertiesDto, so its AsStruct and ReleaseStruct
/// also run as part of those types' conversions.
/// </summary>
public class ReachOptionSettingsDto : SlayerDtoBase
{
	//	Properties.
	public int genericReachLevel { get; set; }
	/// <summary>
	/// Crosses the native boundary as an array built and released by Conversions, not inline in the
	/// struct block.
	/// </summary>
	public List<ReachOptionDto> customReachOptons { get; set; }

	//	Constructors.
	public ReachOptionSettingsDto(){}
	//	From native.
	public ReachOptionSettingsDto(IntPtr structPtr)
	{
		// Copies the native struct at structPtr into this object. The pointer is only read and
		// never freed, so the caller keeps ownership of that memory.
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		// PtrToStructure makes a managed copy of the struct, so later changes to the native memory
		// do not reach this object's fields.
		nvReachOptionSettings rSettings = (nvReachOptionSettings) Marshal.PtrToStructure(structPtr, typeof(nvReachOptionSettings));
		this.genericReachLevel = rSettings.genericReachLevel;
		// The native array is turned into a managed list here; its element layout is handled
		// entirely by Conversions.
		this.customReachOptons = Conversions.ListFromReachOptionArray(rSettings.customReachOptons);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		// The struct is filled on the managed side first so that the nested array pointer is in
		// place before the whole struct is copied out in one StructureToPtr call.
		nvReachOptionSettings rSettings = new nvReachOptionSettings();
		rSettings.genericReachLevel = this.genericReachLevel;
		// The array gets native memory separate from the struct block. That memory is reached
		// again only through the pointer stored here, which ReleaseStruct reads back.
		rSettings.customReachOptons = Conversions.ReachOptionArrayFromReachOptionList(this.customReachOptons);
		// Marshal.SizeOf gives the unmanaged size of the struct, which can differ from its managed
		// size, so the block matches the native layout.
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(rSettings));
		// fDeleteOld is false because the block was just allocated and holds no earlier struct.
		// Passing true would treat uninitialised bytes as pointers to free.
		Marshal.StructureToPtr(rSettings, ptr, false);
		// The caller owns this block. It must go to ReachOptionSettingsDto.ReleaseStruct rather
		// than a plain FreeHGlobal so that the custom option array is freed too.
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		// The struct is read back only to recover the array pointer that AsStruct stored. The
		// block must still be valid at this point, which is why FreeHGlobal comes last.
		nvReachOptionSettings rSettings = (nvReachOptionSettings) Marshal.PtrToStructure(structPtr, typeof(nvReachOptionSettings));
		Conversions.ReleaseReachOptionArray(rSettings.customReachOptons);
		// FreeHGlobal is the counterpart of the AllocHGlobal in AsStruct, so structPtr must come
		// from that call or another HGlobal allocation.
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Text Search Query Option
/// <summary>
/// Carries text-search options as two integers and one string, with no nested DTO and no
/// Conversions array.
/// </summary>
public class TextSearchQueryOptionDto : SlayerDtoBase
{
	//	Properties.
	public int annotationScopeOption { get; set; }
	public int wordBreadth { get; set; }
	public string searchCriteria { get; set; }

	//	Constructors.
	public TextSearchQueryOptionDto(){}
	//	From native.
	public TextSearchQueryOptionDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvTextSearchQueryOption tOptions = (nvTextSearchQueryOption) Marshal.PtrToStructure(structPtr, typeof(nvTextSearchQueryOption));
		this.annotationScopeOption = tOptions.annotationScopeOption;
		this.wordBreadth = tOptions.wordBreadth;
		// The string is assigned straight across; how it is laid out in native memory is set by
		// the nv struct's declaration, not here.
		this.searchCriteria = tOptions.searchCriteria;
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvTextSearchQueryOption tOptions = new nvTextSearchQueryOption();
		tOptions.annotationScopeOption = this.annotationScopeOption;
		tOptions.wordBreadth = this.wordBreadth;
		tOptions.searchCriteria = this.searchCriteria;
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(tOptions));
		Marshal.StructureToPtr(tOptions, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		// Unlike the composite DTOs, no fields are read back before freeing, because this type's
		// AsStruct stores no child DTO or Conversions array in the block.
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Word Frequency Query Option
/// <summary>
/// Four integers map one to one onto nvWordFrequencyQueryOption, so FromIntPtr and AsStruct are
/// straight field copies.
/// </summary>
public class WordFrequencyQueryOptionDto : SlayerDtoBase
{
	//	Properties.
	public int annotationScopeOption { get; set; }
	public int wordBreadth { get; set; }
	public int topWordCount { get; set; }
	public int minWordLength { get; set; }

	//	Constructors.
	public WordFrequencyQueryOptionDto(){}
	//	From native.
	public WordFrequencyQueryOptionDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvWordFrequencyQueryOption wfOptions = (nvWordFrequencyQueryOption) Marshal.PtrToStructure(structPtr, typeof(nvWordFrequencyQueryOption));
		this.annotationScopeOption = wfOptions.annotationScopeOption;
		this.wordBreadth = wfOptions.wordBreadth;
		this.topWordCount = wfOptions.topWordCount;
		this.minWordLength = wfOptions.minWordLength;
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvWordFrequencyQueryOption wfOptions = new nvWordFrequencyQueryOption();
		wfOptions.annotationScopeOption = this.annotationScopeOption;
		wfOptions.wordBreadth = this.wordBreadth;
		wfOptions.topWordCount = this.topWordCount;
		wfOptions.minWordLength = this.minWordLength;
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(wfOptions));
		Marshal.StructureToPtr(wfOptions, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		// AsStruct made a single block with no child allocations, so one FreeHGlobal undoes it.
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Word Frequency Count
/// <summary>
/// One row of a word frequency result: the word, its length and count, a weighted percentage, and a
/// list of similar words that crosses the boundary as a Conversions string array.
/// </summary>
public class WordFrequencyCountDto : SlayerDtoBase
{
	//	Properties.
	public string word { get; set; }
	public int wordLength { get; set; }
	public int wordCount { get; set; }
	/// <summary>
	/// Stays a double end to end; nothing in this class rounds or rescales it.
	/// </summary>
	public double weightedPercentage { get; set; }
	public List<string> similarWords { get; set; }

	//	Constructors.
	public WordFrequencyCountDto(){}
	//	From native.
	public WordFrequencyCountDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvWordFrequencyCount wfCount = (nvWordFrequencyCount) Marshal.PtrToStructure(structPtr, typeof(nvWordFrequencyCount));
		this.word = wfCount.word;
		this.wordLength = wfCount.wordLength;
		this.wordCount = wfCount.wordCount;
		this.weightedPercentage = wfCount.weightedPercentage;
		// The similar-word array is the only field needing conversion; it becomes a new managed
		// list.
		this.similarWords = Conversions.ListFromStringArray(wfCount.similarWords);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvWordFrequencyCount wfCount = new nvWordFrequencyCount();
		wfCount.word = this.word;
		wfCount.wordLength = this.wordLength;
		wfCount.wordCount = this.wordCount;
		wfCount.weightedPercentage = this.weightedPercentage;
		// The string array is allocated apart from the struct block, so only this type's
		// ReleaseStruct, which reads the pointer back, reaches it.
		wfCount.similarWords = Conversions.StringArrayFromStringList(this.similarWords);
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(wfCount));
		Marshal.StructureToPtr(wfCount, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		// The stored array pointer is recovered and freed through Conversions before the block
		// that holds it is freed.
		nvWordFrequencyCount wfCount = (nvWordFrequencyCount) Marshal.PtrToStructure(structPtr, typeof(nvWordFrequencyCount));
		Conversions.ReleaseStringArray(wfCount.similarWords);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Coding Search Operator
/// <summary>
/// Describes how coding search items are combined: an operator type, nested reach settings and four
/// boolean switches. In the native struct, reachOptions is held by pointer.
/// </summary>
public class CodingSearchOperatorDto : SlayerDtoBase
{
	//	Properties.
	public int codingSearchOperatorType { get; set; }
	/// <summary>
	/// Must be non-null before AsStruct, which calls reachOptions.AsStruct() directly and would
	/// throw NullReferenceException otherwise.
	/// </summary>
	public ReachOptionSettingsDto reachOptions { get; set; }
	public bool retrieveFirstItem { get; set; }
	public bool retrieveSecondItem { get; set; }
	public bool retrieveTextBetweenItems { get; set; }
	public bool compareTextNonText { get; set; }

	//	Constructors.
	public CodingSearchOperatorDto(){}
	//	From native.
	public CodingSearchOperatorDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvCodingSearchOperator csOperator = (nvCodingSearchOperator) Marshal.PtrToStructure(structPtr, typeof(nvCodingSearchOperator));
		this.codingSearchOperatorType = csOperator.codingSearchOperatorType;
		// The native struct holds a pointer here, and a new ReachOptionSettingsDto is built from
		// it, so FromIntPtr recurses one level.
		this.reachOptions = new  ReachOptionSettingsDto(csOperator.reachOptions);
		this.retrieveFirstItem = csOperator.retrieveFirstItem;
		this.retrieveSecondItem = csOperator.retrieveSecondItem;
		this.retrieveTextBetweenItems = csOperator.retrieveTextBetweenItems;
		this.compareTextNonText = csOperator.compareTextNonText;
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvCodingSearchOperator csOperator = new nvCodingSearchOperator();
		csOperator.codingSearchOperatorType = this.codingSearchOperatorType;
		// Produces a separate HGlobal block whose pointer is kept in this struct's field. This
		// type's ReleaseStruct frees it by calling ReachOptionSettingsDto.ReleaseStruct.
		csOperator.reachOptions = reachOptions.AsStruct();
		csOperator.retrieveFirstItem = this.retrieveFirstItem;
		csOperator.retrieveSecondItem = this.retrieveSecondItem;
		csOperator.retrieveTextBetweenItems = this.retrieveTextBetweenItems;
		csOperator.compareTextNonText = this.compareTextNonText;
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(csOperator));
		Marshal.StructureToPtr(csOperator, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		nvCodingSearchOperator csOperator = (nvCodingSearchOperator) Marshal.PtrToStructure(structPtr, typeof(nvCodingSearchOperator));
		// Frees the reach settings block, and through it the custom option array, before the outer
		// block that stores its pointer is freed.
		ReachOptionSettingsDto.ReleaseStruct(csOperator.reachOptions);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Coding Search Item
/// <summary>
/// A single operand in a coding query: an item type, node and attribute ids, a comparison operator
/// with its operand values, and a list of user criteria ids.
/// </summary>
public class CodingSearchItemDto : SlayerDtoBase
{
	//	Properties.
	public int codingSearchItemType { get; set; }
	public string nodeId { get; set; }
	public string attributeId { get; set; }
	public int comparisonOperator { get; set; }
    public string operandAttributeId { get; set; }
    public string operandAttributeValueId { get; set; }
	public string operandValue { get; set; }
	/// <summary>
	/// Sent as a Conversions string array and released with it in ReleaseStruct.
	/// </summary>
	public List<string> userCriteriaIds { get; set; }

	//	Constructors.
	public CodingSearchItemDto(){}
	//	From native.
	public CodingSearchItemDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvCodingSearchItem csItem = (nvCodingSearchItem) Marshal.PtrToStructure(structPtr, typeof(nvCodingSearchItem));
		this.codingSearchItemType = csItem.codingSearchItemType;
		this.nodeId = csItem.nodeId;
		this.attributeId = csItem.attributeId;
		this.comparisonOperator = csItem.comparisonOperator;
        this.operandAttributeId = csItem.operandAttributeId;
        this.operandAttributeValueId = csItem.operandAttributeValueId;
        this.operandValue = csItem.operandValue;
		this.userCriteriaIds = Conversions.ListFromStringArray(csItem.userCriteriaIds);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvCodingSearchItem csItem = new nvCodingSearchItem();
		csItem.codingSearchItemType = this.codingSearchItemType;
		csItem.nodeId = this.nodeId;
		csItem.attributeId = this.attributeId;
		csItem.comparisonOperator = this.comparisonOperator;
        csItem.operandAttributeId = this.operandAttributeId;
        csItem.operandAttributeValueId = this.operandAttributeValueId;
        csItem.operandValue = this.operandValue;
		// This is the only field that needs separate native memory. The id strings are assigned
		// directly, like the integer fields.
		csItem.userCriteriaIds = Conversions.StringArrayFromStringList(this.userCriteriaIds);
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(csItem));
		Marshal.StructureToPtr(csItem, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		nvCodingSearchItem csItem = (nvCodingSearchItem) Marshal.PtrToStructure(structPtr, typeof(nvCodingSearchItem));
		// The user criteria array pointer is recovered from the block and released before the
		// block itself.
		Conversions.ReleaseStringArray(csItem.userCriteriaIds);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Coding Query Criterion
/// <summary>
/// One term in a coding query: an operator, parenthesis counts, a negation flag and the item being
/// tested. The operator and the item are each separate native blocks referenced by pointer.
/// </summary>
public class CodingQueryCriterionDto : SlayerDtoBase
{
	//	Properties.
	public CodingSearchOperatorDto codingSearchOperator { get; set; }
	/// <summary>
	/// Both parenthesis counts pass through unchanged in each direction; nothing in this class
	/// checks that they balance across a criteria list.
	/// </summary>
	public int leftParenthesesCount { get; set; }
	public int rightParenthesesCount { get; set; }
	public bool notIndicator { get; set; }
	public CodingSearchItemDto codingSearchItem { get; set; }

	//	Constructors.
	public CodingQueryCriterionDto(){}
	//	From native.
	public CodingQueryCriterionDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvCodingQueryCriterion ccriterion = (nvCodingQueryCriterion) Marshal.PtrToStructure(structPtr, typeof(nvCodingQueryCriterion));
		// Both child DTOs are rebuilt from their own pointers. Reading one criterion therefore
		// reads four native structs: this one, the operator, the operator's reach settings, and
		// the item.
		this.codingSearchOperator = new CodingSearchOperatorDto(ccriterion.codingSearchOperator);
		this.leftParenthesesCount = ccriterion.leftParenthesesCount;
		this.rightParenthesesCount = ccriterion.rightParenthesesCount;
		this.notIndicator = ccriterion.notIndicator;
		this.codingSearchItem = new CodingSearchItemDto(ccriterion.codingSearchItem);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvCodingQueryCriterion ccriterion = new nvCodingQueryCriterion();
		// Both codingSearchOperator and codingSearchItem must be non-null here. This call
		// allocates the operator block and its reach block, and the later call allocates the item
		// block, all freed by the ReleaseStruct chain.
		ccriterion.codingSearchOperator = codingSearchOperator.AsStruct();
		ccriterion.leftParenthesesCount = this.leftParenthesesCount;
		ccriterion.rightParenthesesCount = this.rightParenthesesCount;
		ccriterion.notIndicator = this.notIndicator;
		ccriterion.codingSearchItem = codingSearchItem.AsStruct();
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(ccriterion));
		Marshal.StructureToPtr(ccriterion, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		nvCodingQueryCriterion ccriterion = (nvCodingQueryCriterion) Marshal.PtrToStructure(structPtr, typeof(nvCodingQueryCriterion));
		// The two children are independent of each other and may be freed in either order, but
		// both must be freed before the parent block whose fields hold their pointers.
		CodingSearchOperatorDto.ReleaseStruct(ccriterion.codingSearchOperator);
		CodingSearchItemDto.ReleaseStruct(ccriterion.codingSearchItem);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Coding Query Option
/// <summary>
/// Wraps the whole list of coding criteria. The list crosses the boundary as an array built and
/// released by Conversions.
/// </summary>
public class CodingQueryOptionDto : SlayerDtoBase
{
	//	Properties.
	public List<CodingQueryCriterionDto> codingQueryCriteria { get; set; }

	//	Constructors.
	public CodingQueryOptionDto(){}
	//	From native.
	public CodingQueryOptionDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvCodingQueryOption cOption = (nvCodingQueryOption) Marshal.PtrToStructure(structPtr, typeof(nvCodingQueryOption));
		this.codingQueryCriteria = Conversions.ListFromCodingQueryCriterionArray(cOption.codingQueryCriteria);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvCodingQueryOption cOption = new nvCodingQueryOption();
		cOption.codingQueryCriteria = Conversions.CodingQueryCriterionArrayFromCodingQueryCriterionList(this.codingQueryCriteria);
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(cOption));
		Marshal.StructureToPtr(cOption, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		nvCodingQueryOption cOption = (nvCodingQueryOption) Marshal.PtrToStructure(structPtr, typeof(nvCodingQueryOption));
		// The criteria array is the only allocation besides this block, so it is released through
		// Conversions before the block is freed.
		Conversions.ReleaseCodingQueryCriterionArray(cOption.codingQueryCriteria);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Query Save Settings
	#region Query Save New
	/// <summary>
	/// Settings for saving a query result as a new item: a save option plus folder, parent node,
	/// name and description strings, all flat fields in one native block.
	/// </summary>
	public class QuerySaveNewSettingsDto : SlayerDtoBase
	{
		//	Properties.
		public int saveNewOption { get; set; }
		public string saveNewNodeFolderId { get; set; }
		public string saveNewNodeParentNodeId { get; set; }
		public string saveNewItemName { get; set; }
		public string saveNewItemDescription { get; set; }

		//	Constructors.
		public QuerySaveNewSettingsDto(){}
		//	From native.
		public QuerySaveNewSettingsDto(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		//	Conversion from native.
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvQuerySaveNewSettings qName = (nvQuerySaveNewSettings) Marshal.PtrToStructure(structPtr, typeof(nvQuerySaveNewSettings));
			this.saveNewOption = qName.saveNewOption;
			this.saveNewNodeFolderId = qName.saveNewNodeFolderId;
			this.saveNewNodeParentNodeId = qName.saveNewNodeParentNodeId;
			this.saveNewItemName =  qName.saveNewItemName;
			this.saveNewItemDescription = qName.saveNewItemDescription;
		}

		//	Method converting this object to a native managed struct and places it into unmanaged memory.
		internal override sealed IntPtr AsStruct()
		{
			nvQuerySaveNewSettings qName = new nvQuerySaveNewSettings();
			qName.saveNewOption = this.saveNewOption;
			qName.saveNewNodeFolderId = this.saveNewNodeFolderId;
			qName.saveNewNodeParentNodeId = this.saveNewNodeParentNodeId;
			qName.saveNewItemName = this.saveNewItemName;
			qName.saveNewItemDescription = this.saveNewItemDescription;
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(qName));
			Marshal.StructureToPtr(qName, ptr, false);
			return ptr;
		}

		//	Release unmanaged memory.
		internal static new void ReleaseStruct(IntPtr structPtr)
		{
			// One block with no child pointers, so a single FreeHGlobal releases it.
			Marshal.FreeHGlobal(structPtr);
		}
	}
	#endregion
	#region Save Existing Settings
	/// <summary>
	/// Settings for saving into an existing item, identified by a set id and a node id, both flat
	/// string fields.
	/// </summary>
	public class QuerySaveExistingSettingsDto : SlayerDtoBase
	{
		//	Properties.
		public string saveExistingSetId { get; set; }
		public string saveExistingNodeId { get; set; }

		//	Constructors.
		public QuerySaveExistingSettingsDto(){}
		//	From native.
		public QuerySaveExistingSettingsDto(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		//	Conversion from native.
		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvQuerySaveExistingSettings qExisting = (nvQuerySaveExistingSettings) Marshal.PtrToStructure(structPtr, typeof(nvQuerySaveExistingSettings));
			this.saveExistingSetId = qExisting.saveExistingSetId;
			this.saveExistingNodeId = qExisting.saveExistingNodeId;
		}

		//	Method converting this object to a native managed struct and places it into unmanaged memory.
		internal override sealed IntPtr AsStruct()
		{
			nvQuerySaveExistingSettings qExisting = new nvQuerySaveExistingSettings();
			qExisting.saveExistingSetId = this.saveExistingSetId;
			qExisting.saveExistingNodeId = this.saveExistingNodeId;
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(qExisting));
			Marshal.StructureToPtr(qExisting, ptr, false);
			return ptr;
		}

		//	Release unmanaged memory.
		internal static new void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}
	#endregion
/// <summary>
/// Groups the save option with both the new-item and the existing-item settings. Both child DTOs
/// are always converted, whatever value saveOption holds.
/// </summary>
public class QuerySaveSettingsDto : SlayerDtoBase
{
	//	Properties.
	public int saveOption { get; set; }
	/// <summary>
	/// saveNewSettings and saveExistingSettings must both be non-null for AsStruct, since each
	/// one's AsStruct is called unconditionally.
	/// </summary>
	public QuerySaveNewSettingsDto saveNewSettings { get; set; }
	public QuerySaveExistingSettingsDto saveExistingSettings { get; set; }

	//	Constructors.
	public QuerySaveSettingsDto(){}
	//	From native.
	public QuerySaveSettingsDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvQuerySaveSettings qSettings = (nvQuerySaveSettings) Marshal.PtrToStructure(structPtr, typeof(nvQuerySaveSettings));
		this.saveOption = qSettings.saveOption;
		// Both pointers in the native struct are read here regardless of saveOption, so the native
		// side must supply a valid struct behind each.
		this.saveNewSettings = new QuerySaveNewSettingsDto(qSettings.saveNewSettings);
		this.saveExistingSettings = new QuerySaveExistingSettingsDto(qSettings.saveExistingSettings);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvQuerySaveSettings qSettings = new nvQuerySaveSettings();
		qSettings.saveOption = this.saveOption;
		qSettings.saveNewSettings = saveNewSettings.AsStruct();
		qSettings.saveExistingSettings = saveExistingSettings.AsStruct();
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(qSettings));
		Marshal.StructureToPtr(qSettings, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		nvQuerySaveSettings qSettings = (nvQuerySaveSettings) Marshal.PtrToStructure(structPtr, typeof(nvQuerySaveSettings));
		// The child blocks are freed first, then the outer block that records their pointers.
		QuerySaveNewSettingsDto.ReleaseStruct(qSettings.saveNewSettings);
		QuerySaveExistingSettingsDto.ReleaseStruct(qSettings.saveExistingSettings);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Query Extended Properties
/// <summary>
/// The query-specific half of a query's properties: type, scope items, reach settings, user
/// profiles and user scope option, plus text search, coding and word frequency options. Each option
/// is nested by pointer.
/// </summary>
public class QueryExtendedPropertiesDto : SlayerDtoBase
{
	//	Properties.
	public int queryType { get; set; }//Query type and include which tabs and the option in each tab.
	/// <summary>
	/// scopeItems and userProfiles each travel as a separate Conversions string array.
	/// </summary>
	public List<string> scopeItems { get; set; }
	public ReachOptionSettingsDto reachOptionSettings { get; set; }
	public List<string> userProfiles { get; set; }
	public int scopeUserOption { get; set; }
	public TextSearchQueryOptionDto textSearchOption { get; set; }
	public CodingQueryOptionDto codingQueryOption { get; set; }
	public WordFrequencyQueryOptionDto wordFrequencyOption { get; set; }

	//	Constructors.
	public QueryExtendedPropertiesDto(){}
	//	From native.
	public QueryExtendedPropertiesDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvQueryExtendedProperties qExtended = (nvQueryExtendedProperties) Marshal.PtrToStructure(structPtr, typeof(nvQueryExtendedProperties));
		this.queryType = qExtended.queryType;
		this.scopeItems = Conversions.ListFromStringArray(qExtended.scopeItems);
		this.reachOptionSettings = new ReachOptionSettingsDto(qExtended.reachOptionSettings);
		this.userProfiles = Conversions.ListFromStringArray(qExtended.userProfiles);
		this.scopeUserOption = qExtended.scopeUserOption;
		// All three option DTOs are read whatever queryType holds, so the native struct must
		// provide valid pointers for each.
		this.textSearchOption = new TextSearchQueryOptionDto(qExtended.textSearchOption);
		this.codingQueryOption = new CodingQueryOptionDto(qExtended.codingQueryOption);
		this.wordFrequencyOption = new WordFrequencyQueryOptionDto(qExtended.wordFrequencyOption);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvQueryExtendedProperties qExtended = new nvQueryExtendedProperties();
		qExtended.queryType = this.queryType;
		qExtended.scopeItems = Conversions.StringArrayFromStringList(this.scopeItems);
		// Every nested DTO here must be non-null. reachOptionSettings, textSearchOption,
		// codingQueryOption and wordFrequencyOption are converted unconditionally, in this order.
		qExtended.reachOptionSettings = reachOptionSettings.AsStruct();
		qExtended.userProfiles = Conversions.StringArrayFromStringList(this.userProfiles);
		qExtended.scopeUserOption = this.scopeUserOption;
		qExtended.textSearchOption = textSearchOption.AsStruct();
		qExtended.codingQueryOption = codingQueryOption.AsStruct();
		qExtended.wordFrequencyOption = wordFrequencyOption.AsStruct();
		// The outer block is allocated after all its children, so its fields already hold their
		// pointers when StructureToPtr copies the struct out.
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(qExtended));
		Marshal.StructureToPtr(qExtended, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		// Release mirrors AsStruct: two string arrays and four child blocks are freed, with the
		// coding option passing its criteria array to Conversions, and the outer block is freed
		// last.
		nvQueryExtendedProperties qExtended = (nvQueryExtendedProperties) Marshal.PtrToStructure(structPtr, typeof(nvQueryExtendedProperties));
		Conversions.ReleaseStringArray(qExtended.scopeItems);
		ReachOptionSettingsDto.ReleaseStruct(qExtended.reachOptionSettings);
		Conversions.ReleaseStringArray(qExtended.userProfiles);
		TextSearchQueryOptionDto.ReleaseStruct(qExtended.textSearchOption);
		CodingQueryOptionDto.ReleaseStruct(qExtended.codingQueryOption);
		WordFrequencyQueryOptionDto.ReleaseStruct(qExtended.wordFrequencyOption);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Query Properties
/// <summary>
/// Top of the query tree: general item properties and extended properties, each a separate native
/// block referenced by pointer.
/// </summary>
public class QueryPropertiesDto : SlayerDtoBase
{
	//	Properties.
	public ItemGeneralPropertiesDto generalProperties {get; set;}
	public QueryExtendedPropertiesDto extendedProperties { get; set; }

	//	Constructors.
	public QueryPropertiesDto(){}
	//	From native.
	public QueryPropertiesDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvQueryProperties qPropeties = (nvQueryProperties) Marshal.PtrToStructure(structPtr, typeof(nvQueryProperties));
		// ItemGeneralPropertiesDto is used through the same pointer constructor, AsStruct and
		// ReleaseStruct calls as the other nested DTOs in this file.
		this.generalProperties = new ItemGeneralPropertiesDto(qPropeties.generalProperties);
		this.extendedProperties = new QueryExtendedPropertiesDto(qPropeties.extendedProperties);
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvQueryProperties qPropeties = new nvQueryProperties();
		qPropeties.generalProperties = generalProperties.AsStruct();
		// Worked count: through this call, the AsStruct methods of this file allocate six HGlobal
		// blocks directly. These are this block, the extended block, and its reach, text search,
		// coding option and word frequency blocks. The Conversions arrays and the general
		// properties block come on top.
		qPropeties.extendedProperties = extendedProperties.AsStruct();
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(qPropeties));
		Marshal.StructureToPtr(qPropeties, ptr, false);
		return ptr;
	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		nvQueryProperties qPropeties = (nvQueryProperties) Marshal.PtrToStructure(structPtr, typeof(nvQueryProperties));
		// Both children are released through their own types' ReleaseStruct, so one call here
		// unwinds the tree in the same nesting that AsStruct used to build it.
		ItemGeneralPropertiesDto.ReleaseStruct(qPropeties.generalProperties);
		QueryExtendedPropertiesDto.ReleaseStruct(qPropeties.extendedProperties);
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

#region Export Classification Matrix Settings
/// <summary>
/// Options for exporting a classification matrix: integer codes for file format, decimal symbol and
/// text qualifier, plus strings for encoding, placeholder values, a date-time format and a field
/// separator.
/// </summary>
public class ExportClassificationMatrixOptionsDto : SlayerDtoBase
{
	//	Properties.
	public int fileFormat { get; set; }
	public string textEncoding { get; set; }
	public int decimalSymbol { get; set; }
	public int textQualifier { get; set; }
	public string notApplicableString  { get; set; }
	public string notAssignedString { get; set; }
	public string icuDateTimeFormat { get; set; }
	public string textFieldSeparator { get; set; }

	//	Constructors.
	public ExportClassificationMatrixOptionsDto(){}
	//	From native.
	public ExportClassificationMatrixOptionsDto(IntPtr structPtr)
	{
		FromIntPtr(structPtr);
	}

	//	Conversion from native.
	internal override sealed void FromIntPtr(IntPtr structPtr)
	{
		nvExportClassificationMatrixOptions eSettings = (nvExportClassificationMatrixOptions) Marshal.PtrToStructure(structPtr, typeof(nvExportClassificationMatrixOptions));
		this.fileFormat = eSettings.fileFormat;
		this.textEncoding = eSettings.textEncoding;
		this.decimalSymbol = eSettings.decimalSymbol;
		this.textQualifier = eSettings.textQualifier;
		this.notApplicableString = eSettings.notApplicableString;
		this.notAssignedString = eSettings.notAssignedString;
		this.icuDateTimeFormat = eSettings.icuDateTimeFormat;
		this.textFieldSeparator = eSettings.textFieldSeparator;
	}

	//	Method converting this object to a native managed struct and places it into unmanaged memory.
	internal override sealed IntPtr AsStruct()
	{
		nvExportClassificationMatrixOptions eSettings = new nvExportClassificationMatrixOptions();
		eSettings.fileFormat = this.fileFormat;
		eSettings.textEncoding = this.textEncoding;
		eSettings.decimalSymbol = this.decimalSymbol;
		eSettings.textQualifier = this.textQualifier;
		eSettings.notApplicableString = this.notApplicableString;
		eSettings.notAssignedString = this.notAssignedString;
		eSettings.icuDateTimeFormat = this.icuDateTimeFormat;
		eSettings.textFieldSeparator = this.textFieldSeparator;
		IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(eSettings));
		Marshal.StructureToPtr(eSettings, ptr, false);
		return ptr;

	}

	//	Release unmanaged memory.
	internal static new void ReleaseStruct(IntPtr structPtr)
	{
		// The block holds no child DTO or Conversions array, so one FreeHGlobal releases all of
		// what AsStruct allocated.
		Marshal.FreeHGlobal(structPtr);
	}
}
#endregion

}
