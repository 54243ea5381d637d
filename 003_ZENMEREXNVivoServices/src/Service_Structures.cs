/*
 * Declares plain data structs that carry results and collections, probably across a native
 * boundary given their pointer fields, with no behaviour of their own. Most are result records
 * sharing one leading sequence: an int error code, a cancelled flag, two ulong identifiers and an
 * undoable flag. Some append extra fields after those five. The rest pair an IntPtr with an int
 * count, or group a few scalar and string values. Because C# structs default to sequential layout,
 * field order and types define the memory shape any marshaling relies on, so reordering or
 * retyping a field changes that shape for every caller.
 */
using System;

namespace ZENMEREX.NVivo.Services
{
/// <summary>
/// The first of many result records with identical fields; default(T) gives ErrorCode 0, both flags
/// false and both identifiers 0, so an unfilled record cannot be told apart from a zeroed one.
/// </summary>
internal struct nvSetAssignedAttributeValuesResultStruct
{
public int ErrorCode;
/// <summary>
/// When marshaled through P/Invoke with default settings, a bool field in a struct becomes a
/// four-byte Win32 BOOL, not a single byte, which affects the struct's size and offsets.
/// </summary>
public bool Cancelled;
/// <summary>
/// The two ulong fields are eight-byte aligned under sequential layout, so padding follows the bool
/// before them; the field order here sets those gaps.
/// </summary>
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetIndexLanguageResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetLogFileResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetLogLevelResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetProjectPropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetReadPasswordHintResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetReadPasswordResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetStopWordsForIndexLanguageResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetUserProfileResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetWritePasswordHintResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvSetWritePasswordResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

/// <summary>
/// Mixes two IntPtr fields with ints and a bool; the struct holds only the addresses, so whatever
/// memory they point to is owned and released elsewhere.
/// </summary>
internal struct nvShortcutFolderContent
{
public IntPtr theBusinessObject;
public int sourceCount;
public int referenceClusterCount;
public bool hasMemoLink;
public IntPtr targetObject;
}

/// <summary>
/// Pairs a raw pointer with an int count; nothing here links the two, so whoever fills the struct
/// must keep the count matching the memory the pointer addresses, and readers should bound any walk
/// by count.
/// </summary>
internal struct nvShortcutFolderContentArray
{
public IntPtr array;
public int count;
}

internal struct nvSourceFolderContent
{
public IntPtr theBusinessObject;
public int nodeCount;
public int referenceClusterCount;
public bool hasMemoLink;
}

internal struct nvSourceFolderContentArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Contains string fields, so the struct is not blittable and marshaling must convert each string
/// instead of copying memory directly.
/// </summary>
internal struct nvSourceProperties
{
public string name;
public string description;
}

internal struct nvSourcePropertiesArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Both sourceId and ranges are raw pointers here, unlike the variant below where sourceId is a
/// managed string.
/// </summary>
internal struct nvSourceRanges
{
public IntPtr sourceId;
public IntPtr ranges;
public int referenceTypeId;
}

internal struct nvSourceRangesArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Same two-field shape as the pointer-and-count struct above; only the name separates them, so the
/// type used decides which element layout a reader should expect behind the pointer.
/// </summary>
internal struct nvSourceRangesArrayDeprecated
{
public IntPtr array;
public int count;
}

/// <summary>
/// Differs from the struct above only in sourceId being a string rather than an IntPtr, which
/// changes the field's marshaled form while keeping the same field order.
/// </summary>
internal struct nvSourceRangesDeprecated
{
public string sourceId;
public IntPtr ranges;
public int referenceTypeId;
}

internal struct nvSpreadCodingResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

/// <summary>
/// Extends the common five result fields with one trailing string; adding fields at the end keeps
/// the offsets of the shared leading fields unchanged.
/// </summary>
internal struct nvStartDocumentConversionResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public string url;
}

/// <summary>
/// Appends two strings after the shared result fields; the next struct has the same shape under a
/// different name.
/// </summary>
internal struct nvStoreAdHocQueryResultResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public string savedNode;
public string savedNodeName;
}

internal struct nvStoreExistingQueryResultResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public string savedNode;
public string savedNodeName;
}

internal struct nvStringArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Adds a ulong and a string after the shared fields; the four subscribe result structs that follow
/// have this same seven-field shape.
/// </summary>
internal struct nvSubscribeToEventTypeResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public ulong subscriptionID;
public string subscriptionKey;
}

internal struct nvSubscribeToObjectResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public ulong subscriptionID;
public string subscriptionKey;
}

internal struct nvSubscribeToObjectTypeResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public ulong subscriptionID;
public string subscriptionKey;
}

internal struct nvSubscribeToObjectTypesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public ulong subscriptionID;
public string subscriptionKey;
}

internal struct nvSubscribeToObjectsResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public ulong subscriptionID;
public string subscriptionKey;
}

internal struct nvSubscriptionIdArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Ends with a single IntPtr after the shared fields; the generic variant below has the same layout
/// with a differently named final field.
/// </summary>
internal struct nvTestDictionaryResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public IntPtr sameDictionary;
}

internal struct nvTestGenericResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
public IntPtr sameValue;
}

/// <summary>
/// Holds two ints followed by a string; the word-frequency option struct near the end starts with
/// ints of the same names but has no string.
/// </summary>
internal struct nvTextSearchQueryOption
{
public int annotationScopeOption;
public int wordBreadth;
public string searchCriteria;
}

/// <summary>
/// Another pointer-and-count pair; the element type is implied only by the struct name, so the
/// pointer alone does not tell a reader how to step through the memory.
/// </summary>
internal struct nvUInt64Array
{
public IntPtr array;
public int count;
}

internal struct nvUnassignClassificationResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUncodeEntireResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUncodeResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUndoGroupOldResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUndoGroupResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUndoOldResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUndoResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

/// <summary>
/// Carries only the five shared result fields, like the undo, unlink and update records around it.
/// </summary>
internal struct nvUnimplementedCallResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUnlinkMemoResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUnsubscribeFromSubscriptionsResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUnsubscribeResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateAttributePropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateClassificationLayoutResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateClassificationPropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateDatasetColumnSettingsResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateDocumentResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateExternalPropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateFolderNameAndDescriptionResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateFrameworkMatrixLayoutResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateGeneralPropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateNodePropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateQueryExtendedPropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

internal struct nvUpdateStreamSourcePropertiesResultStruct
{
public int ErrorCode;
public bool Cancelled;
public ulong RequestId;
public ulong RevisionId;
public bool Undoable;
}

/// <summary>
/// Consists only of strings, so every field needs conversion when marshaled and any of them can be
/// null in a default instance.
/// </summary>
internal struct nvUserProfileObject
{
public string identifier;
public string userName;
public string initials;
}

internal struct nvUserProfileObjectArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Mixes a string, two ints, a double and a trailing IntPtr; the double is eight-byte aligned, so
/// padding may sit between wordCount and weightedPercentage.
/// </summary>
internal struct nvWordFrequencyCount
{
public string word;
public int wordLength;
public int wordCount;
public double weightedPercentage;
public IntPtr similarWords;
}

internal struct nvWordFrequencyCountArray
{
public IntPtr array;
public int count;
}

/// <summary>
/// Holds only ints, so unlike most structs here it is blittable and can be copied as raw memory
/// without per-field conversion.
/// </summary>
internal struct nvWordFrequencyQueryOption
{
public int annotationScopeOption;
public int wordBreadth;
public int topWordCount;
public int minWordLength;
}

}
