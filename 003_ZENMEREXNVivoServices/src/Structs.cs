/*
 * Declares managed copies of native structures, each with sequential layout so the interop
 * marshaler places fields in native memory in declaration order. Every type whose name ends in
 * ResultStruct starts with the same five fields, ErrorCode, Cancelled, RequestId, RevisionId and
 * Undoable, followed by zero or more payload fields, so any call's status can be read the same
 * way. LPWStr fields are converted between null-terminated UTF-16 buffers and managed strings
 * during marshaling. IntPtr fields hold only addresses of further native data, which has to be
 * read in a separate step. The types named ...Array pair such an address with a count, and several
 * non-result types nest other data by pointer instead of embedding it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// With default packing the shared header is laid out as follows: ErrorCode at offset 0,
    /// Cancelled at 4, RequestId at 8, RevisionId at 16 and Undoable at 24. Each UInt64 needs
    /// 8-byte alignment, which fixes these offsets. In a 64-bit process the first string pointer
    /// after the header then starts at 32, after 4 bytes of padding. Reordering or retyping any
    /// header field moves every payload offset, and the native side would then read the wrong
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateFrameworkMatrixResultStruct {
        /// <summary>
        /// A plain 32-bit integer with no enum attached in this file, so mapping it to named errors
        /// happens wherever the struct is consumed. The marshaler still converts every later field,
        /// whatever this value is.
        /// </summary>
        public int ErrorCode;
        /// <summary>
        /// A bool field without MarshalAs is marshaled as a 4-byte Win32 BOOL, not as one byte. A
        /// native one-byte flag would be read together with its padding bytes, and any nonzero byte
        /// there would turn the value true.
        /// </summary>
        public bool Cancelled;
        /// <summary>
        /// Being 64-bit and 8-byte aligned, this field starts at offset 8 whatever the widths of
        /// the two fields before it, as long as they add up to 8 bytes or less.
        /// </summary>
        public UInt64 RequestId;
        public UInt64 RevisionId;
        /// <summary>
        /// The last header field ends at offset 28. Payload fields that need 8-byte alignment,
        /// meaning pointers in 64-bit processes and UInt64 or Int64 values in any process, skip the
        /// following 4 bytes and start at 32.
        /// </summary>
        public bool Undoable;
        /// <summary>
        /// Both strings here arrive as pointers to UTF-16 text. A null native pointer becomes a
        /// null managed string, so consumers of either field have to handle null.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string frameworkMatrixId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string frameworkMatrixName;
    }

    /// <summary>
    /// Header plus a single guid string. nvCreateVideoResultStruct has an identical field layout,
    /// but as separate types neither can be passed where the other is declared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateMemoResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
    }

    /// <summary>
    /// guid and name are two consecutive string pointers, at 32 and 40 in a 64-bit process, which
    /// makes the struct 48 bytes. The import result structs further down have exactly this shape.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateNodeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }

    /// <summary>
    /// The created ids come back only as an address. Nothing in this struct gives the number or
    /// type of the entries behind it, so the reader needs the native shape of that data and should
    /// test for IntPtr.Zero before dereferencing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateNodesFromSourcesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr nodeIds;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateQueryResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string queryId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string queryName;
    }

    /// <summary>
    /// Same shape as nvCreateNodesFromSourcesResultStruct: a header and one untyped address, here
    /// named businessObjectIds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateShortcutsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr businessObjectIds;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateVideoResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
    }

    /// <summary>
    /// Holds content in two possible forms, a raw address in buffer and a managed string in
    /// plainText, with an Int32 type field beside them. Which form a given type value uses is not
    /// stated here. In a 64-bit process, type sits at 0, buffer at 8 after padding and plainText at
    /// 16, 24 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDataSource {
        public Int32 type;
        /// <summary>
        /// This is an unconverted address, so the length and lifetime of the memory it points to
        /// have to be known from elsewhere. Copying the struct copies only the pointer.
        /// </summary>
        public IntPtr buffer;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string plainText;
    }

    /// <summary>
    /// Pairs a dataset id string with an untyped address of column filter data. The layout of that
    /// data is fixed only on the native side.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDatasetAutoCodeColumnFilter {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string datasetId;
        public IntPtr columnFilters;
    }

    /// <summary>
    /// Like every ...Array type in this file, this struct holds a base address and an element
    /// count, and does not name the element type. Reading it means stepping count times from array
    /// by the marshaled size of that element, so a count of 0 reads nothing. In a 64-bit process
    /// the struct is 16 bytes: the pointer at 0, count at 8, then 4 bytes of tail padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDatasetAutoCodeColumnFilterArray {
        public IntPtr array;
        public Int32 count;
    }

    /// <summary>
    /// Marshaled layout in a 64-bit process: dataType 0, numberOfDecimalPlaces 4, the displayName
    /// pointer at 8, columnIndex 16, displayOrder 20, visible 24 as a 4-byte BOOL and columnWidth
    /// 28, 32 bytes in total. None of these fields need padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDatasetColumn {
        public int dataType;
        public int numberOfDecimalPlaces;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string displayName;
        public int columnIndex;
        public int displayOrder;
        /// <summary>
        /// Four bytes in native memory, as with every bool in this file. Because the marshaler
        /// converts the value, the struct is not blittable and is copied rather than pinned.
        /// </summary>
        public bool visible;
        public int columnWidth;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDatasetColumnArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Holds only addresses, so the display, sort and filter data each sit in separately allocated
    /// native memory. Copying this struct shares those blocks rather than duplicating them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDatasetColumnSetting {
        public IntPtr columnDisplays;
        public IntPtr columnSorts;
        public IntPtr columnFilters;
    }

    /// <summary>
    /// A header-only result with the five fields and nothing else. It is 32 bytes under default
    /// packing, because Undoable ends at 28 and the size rounds up to the 8-byte alignment of the
    /// UInt64 fields. The other header-only results below have the same size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDeleteFoldersResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDeleteResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDisableConsoleLoggingResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    /// <summary>
    /// A single string pointer, so the struct is exactly one pointer wide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDocumentProperties {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mimeType;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvDropAccessLevelResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvEnableConsoleLoggingResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvEndDocumentConversionResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    /// <summary>
    /// result is an Int32 at offset 28, which fills the 4 bytes that would otherwise be padding, so
    /// the struct stays at 32 bytes. nvLeaveEditModeResultStruct has the same shape.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvEnterEditModeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public Int32 result;
    }

    /// <summary>
    /// fileFormat, decimalSymbol and textQualifier are plain ints with no enum. The encoding,
    /// placeholder texts, date-time pattern and field separator are UTF-16 strings. decimalSymbol
    /// is an int here but a string in nvImportClassificationMatrixOptions, so a value cannot be
    /// copied from one to the other without conversion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvExportClassificationMatrixOptions {
        public int fileFormat;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textEncoding;
        public int decimalSymbol;
        public int textQualifier;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string notApplicableString;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string notAssignedString;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string icuDateTimeFormat;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textFieldSeparator;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvExportClassificationMatrixResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        /// <summary>
        /// Only a string. Nothing in this struct parses or validates it, and the same holds for the
        /// url fields of the fetch, plain-text, resource and import-request results.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvExportResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    /// <summary>
    /// generalProperties is an address, not an embedded struct, so name, description and owner have
    /// to be read in a second step. Offsets in a 64-bit process: generalProperties 0, type 8,
    /// contentType 16 after padding, unitType 24, filePath 32, locationDescription 40, startRange
    /// 48, endRange 52, mimeType 56, 64 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvExternalProperties {
        public IntPtr generalProperties;
        public Int32 type;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string contentType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string unitType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string filePath;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string locationDescription;
        public int startRange;
        public int endRange;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mimeType;
    }

    /// <summary>
    /// embeddedInDatabase follows the url pointer, so in a 64-bit process it sits at 40, and the
    /// struct rounds up from 44 to 48 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFetchDataResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
        public bool embeddedInDatabase;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFetchNodeReferencesContentResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFetchNodeReferencesPlainTextContentResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFetchWaveformDataResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFindLinkedBusinessObjectResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string businessObjectId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFindLinkedMemoResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string memoId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFindNodeIdByNameResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string nodeId;
    }

    /// <summary>
    /// The payload is again a single untyped address. The two result structs after this one differ
    /// only in that field's name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFindNodesCodingSourceRangesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr nodeIdsCodingSourceRange;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFindNodesCodingSourceResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr codingNodes;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFindNodesCodingSourcesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr nodeIds;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFinishedFetchingDataResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    /// <summary>
    /// Offsets in a 64-bit process: folderId 0, typeId 8, contentsType 12, name 16, isSystemDefined
    /// 24 as a 4-byte BOOL, then ownerId at 32 after padding, 40 bytes in total. Here ownerId is a
    /// converted string, whereas in nvGeneralProperties the owner is a raw address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFolder {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string folderId;
        public int typeId;
        public int contentsType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
        public bool isSystemDefined;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ownerId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFolderArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Two ints and nothing else, so the struct is 8 bytes, blittable, and has the same bytes in
    /// managed and native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFolderItemsInfo {
        public int itemType;
        public int itemCount;
    }

    /// <summary>
    /// If the entries behind array are nvFolderItemsInfo values of 8 bytes each, a count of 3 spans
    /// 24 bytes starting at array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFolderItemsInfoArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Two addresses and no inline data, so this struct is 16 bytes in a 64-bit process, and both
    /// blocks it points to have to stay allocated while it is in use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFolderProperty {
        public IntPtr theBusObjCommonProperties;
        public IntPtr theItemsInfo;
    }

    /// <summary>
    /// rows and columns are separate addresses, so row and column layouts are read independently.
    /// rowHeaderWidth is the only inline value, at 16 in a 64-bit process. The remaining two
    /// pointers follow at 24 and 32, making 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFrameworkMatrixLayout {
        public IntPtr rows;
        public IntPtr columns;
        public int rowHeaderWidth;
        public IntPtr attributeGuids;
        public IntPtr pageSettings;
    }

    /// <summary>
    /// A string pointer followed by two ints: guid 0, orderId 8 and size 12 in a 64-bit process, 16
    /// bytes in total with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFrameworkMatrixLayoutItem {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        public int orderId;
        public int size;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFrameworkMatrixLayoutItemArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Six 4-byte fields, with landscape marshaled as a 4-byte BOOL, give 24 bytes with no padding.
    /// This type attaches no unit to the margins.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvFrameworkMatrixLayoutPageSettings {
        public int rawKind;
        public bool landscape;
        public int leftMargin;
        public int rightMargin;
        public int topMargin;
        public int bottomMargin;
    }

    /// <summary>
    /// ownerId is an IntPtr, not a string, so unlike in nvItemGeneralProperties the marshaler does
    /// not convert it. Whatever it addresses has to be read explicitly, and IntPtr.Zero here is a
    /// different value from an empty string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGeneralProperties {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string description;
        public IntPtr ownerId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetAbsolutePathToObjectResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string path;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetAllFoldersResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr folders;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetAttributePropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr attributeProperties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetClassificationFolderContentsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr folderContents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetClassificationLayoutResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr classificationLayout;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetClassificationPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr classificationProperties;
    }

    /// <summary>
    /// currentProjectSize is a UInt64 needing 8-byte alignment, so it starts at 32 after 4 bytes of
    /// padding in both 32-bit and 64-bit processes, for 40 bytes in total. The max item size and
    /// max project size results have the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetCurrentProjectSizeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public UInt64 currentProjectSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetCurrentStructureAsDotFileResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string dot;
    }

    /// <summary>
    /// size sits at 32 and rowCount at 40. In a 64-bit process the three pointers then follow at
    /// 48, 56 and 64 after padding, 72 bytes in total. rowCount is a signed 32-bit int, so it
    /// cannot exceed int.MaxValue even though size is 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetDatasetExtendedPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public UInt64 size;
        public int rowCount;
        public IntPtr datasetColumns;
        public IntPtr datasetColumnSorts;
        public IntPtr datasetColumnFilters;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetDatasetPageResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr pageContent;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetDefaultStopWordsForIndexLanguageResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr stopWords;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetDocumentExtendedPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr properties;
    }

    /// <summary>
    /// Two independent addresses after the header. The node and source property results further
    /// down use the same pair, and the multiple-item variants name both fields in the plural.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetExternalPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr externalProperties;
        public IntPtr assignedClassification;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetFolderContentsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr folderContents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetFolderPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr folderProperties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetFrameworkMatrixLayoutResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr frameworkMatrixLayout;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetGuidsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr results;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetIndexLanguageResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public Int32 indexLanguage;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetMaxItemSizeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public UInt64 maxItemSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetMaxProjectSizeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public UInt64 maxProjectSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetMemoLinkFolderContentsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr memoLinkFolderContents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetMultipleNodePropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr nodesProperties;
        public IntPtr assignedClassifications;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetMultipleSourcePropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr sourcesProperties;
        public IntPtr assignedClassifications;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetNodeFolderContentsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr folderContents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetNodePropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr nodeProperties;
        public IntPtr assignedClassification;
    }

    /// <summary>
    /// Two ints at 28 and 32. The second one spills past the 32-byte header block, so the struct
    /// rounds up from 36 to 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetNodeRelatedCountsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public int nodeReferenceCount;
        public int sourceCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetNodeSummaryItemsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr nodeSummaryItems;
    }

    /// <summary>
    /// checksum is a signed Int64 at 32, followed by a string pointer at 40 in a 64-bit process,
    /// for 48 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetPDFExtendedPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public Int64 checksum;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string password;
    }

    /// <summary>
    /// The two flags sit at 28 and 32. In a 64-bit process the hint pointers follow at 40 and 48
    /// after padding, making 56 bytes. Each hint is marshaled on its own, so its null or non-null
    /// state is separate from its flag in this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetPasswordSpecificationsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool hasReadPassword;
        public bool hasWritePassword;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string readPasswordHint;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string writePasswordHint;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetPlainTextResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetProjectIdentifierResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string projectIdentifier;
    }
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetProjectPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr projectProperties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetProjectTitleResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string projectTitle;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetQueryExtendedPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr queryExtendedProperties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetQuerySaveSettingsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr querySaveSettings;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetReadPasswordHintResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string hint;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetResourceURLResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetShortcutFolderContentsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr folderContents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetSourcePropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr sourceProperties;
        public IntPtr assignedClassification;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetSourceResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr sourceFolderContentDTO;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetStopWordsForIndexLanguageResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr stopWords;
    }

    /// <summary>
    /// Offsets in a 64-bit process: filePath 32, size 40, checksum 48, currentTime 56,
    /// compoundSourceRegion 64 after padding and hiddenTranscriptProperties 72, 80 bytes in total.
    /// size is unsigned and checksum is signed, so the two are not interchangeable without a cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetStreamExtendedPropertiesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string filePath;
        public UInt64 size;
        public Int64 checksum;
        public int currentTime;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string compoundSourceRegion;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string hiddenTranscriptProperties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetSupportedExportFormatsForSourceResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr mimeTypes;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetUserRoleLevelResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public int userRoleLevel;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvGetWritePasswordHintResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string hint;
    }

    /// <summary>
    /// A single bool payload at 28 keeps the struct at 32 bytes. The results carrying inUse,
    /// isFolderNameValid, match, isRevertedToLastSavePoint and isSaved have the same size and
    /// offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvHasCodeEntireResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool hasCodeEntire;
    }

    /// <summary>
    /// One flat block of strings, Int32 values and 4-byte BOOLs. Any string field left null in
    /// managed code is passed as a null pointer, so the native side sees an unset option as null
    /// rather than empty. existingClassificationGUID is a string, not a System.Guid, so its text
    /// format is whatever the caller supplies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportClassificationMatrixOptions {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textEncoding;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textQuote;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textFieldSeparator;
        public Int32 classificationType;
        public Int32 textFileClassificationType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string existingClassificationGUID;
        public bool createNewAttributesIfRequired;
        public bool updateClassificationOfExistingSourceOrNode;
        public bool replaceAttributeValues;
        public Int32 howAreSourceOrNodesRepresentedInFile;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guidForSourceOrNodeLocation;
        public bool createNewSourceOrNodeIfNotExist;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeValueFormat_Unassigned;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeValueFormat_NotApplicable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string decimalSymbol;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string icuDateTimeFormat;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportClassificationMatrixResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationId;
    }

    /// <summary>
    /// The base column data is referenced by address, not embedded. The caller has to allocate and
    /// fill that memory separately and keep it valid while this struct is in use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportDatasetColumn {
        public IntPtr baseDatasetColumn;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string icuDateTimeFormat;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string decimalSeparator;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportDatasetColumnArray {
        public IntPtr array;
        public int count;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportDatasetResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportDocumentResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportFileRequestResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string url;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportPDFResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportStreamAsExternalLinkResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvImportStreamResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvInt32Array {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Same address-and-count shape as the other array types. With 8-byte entries, a count of 4
    /// spans 32 bytes from array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvInt64Array {
        public IntPtr array;
        public int count;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvIsAttributeValueInUseResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool inUse;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvIsFolderNameValidResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool isFolderNameValid;
    }

    /// <summary>
    /// A string id plus an untyped address of value ids, 16 bytes in a 64-bit process. The value
    /// ids are not converted by the marshaler.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvItemClassification {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationId;
        public IntPtr attributeValueIds;
    }

    /// <summary>
    /// All three fields are converted strings, including ownerId. This differs from
    /// nvGeneralProperties, whose ownerId is a raw address, so the two types do not share one byte
    /// layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvItemGeneralProperties {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string description;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ownerId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvLeaveEditModeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public Int32 result;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvLinkMemoResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }


    [StructLayout(LayoutKind.Sequential)]
    internal struct nvLinkOrEmbedStreamSourceResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    /// <summary>
    /// Header-only, like nvLongRunningWriteCallResultStruct right after it. The two have the same
    /// 32-byte layout and differ only in type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvLongRunningCallResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvLongRunningWriteCallResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMatchesReadPasswordResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool match;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMatchesWritePasswordResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool match;
    }

    /// <summary>
    /// fromObjectType is an int at 0, followed in a 64-bit process by four string pointers at 8,
    /// 16, 24 and 32, 40 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMemoLinkInfo {
        public int fromObjectType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string fromObjectName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string fromObjectFolder;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string memoName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string memoFolder;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMemoLinkInfoArray {
        public IntPtr array;
        public int count;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMergeClassificationsResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMergeNodesResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvMoveIntoContainerResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr movedBusinessObjectsNameAndOwner;
    }

    /// <summary>
    /// generalProperties is at 0, parentId at 8 and isAggregate at 16 in a 64-bit process, rounded
    /// up to 24 bytes. A null parentId travels as a null pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvNode {
        public IntPtr generalProperties;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string parentId;
        public bool isAggregate;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvNodeArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Offsets in a 64-bit process: theBusinessObject 0, parentNodeId 8, orderId 16, depth 20,
    /// sourceCount 24, referenceClusterCount 28 and hasMemoLink 32, with the size rounded up from
    /// 36 to 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvNodeFolderContent {
        public IntPtr theBusinessObject;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string parentNodeId;
        public int orderId;
        public int depth;
        public int sourceCount;
        public int referenceClusterCount;
        public bool hasMemoLink;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvNodeFolderContentArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// sourceName is at 0, sourceID at 8, sourceType at 16, then parentFolder at 24 after padding,
    /// coverage at 32, references at 40 and hasMemoLink at 44, 48 bytes in total. The double needs
    /// the 8-byte boundary at 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvNodeSummaryItem {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string sourceName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string sourceID;
        public int sourceType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string parentFolder;
        /// <summary>
        /// A 64-bit floating-point value. This struct places no bound on its range.
        /// </summary>
        public double coverage;
        public int references;
        public bool hasMemoLink;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvNodeSummaryItemArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// A key string followed by a 4-byte BOOL, which gives 16 bytes in a 64-bit process after tail
    /// padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvOrderBy {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string key;
        public bool ascending;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvOrderByArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Two string results after the header, at 32 and 40 in a 64-bit process. Either one can come
    /// back null, independently of the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvPerformDocumentConversionResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string document_url;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string plaintext_url;
    }

    /// <summary>
    /// The predicate query results share one shape: a header plus one address. The Solo variant
    /// names the field result instead of results, but its layout is the same.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvPredicateQueryRangeResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr results;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvPredicateQueryRangeSortedResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr results;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvPredicateQueryResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr results;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvPredicateQuerySoloResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr result;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvPredicateQuerySortedResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public IntPtr results;
    }

    /// <summary>
    /// id and users are raw addresses, while title, description and the two labels are converted
    /// strings. Offsets in a 64-bit process: id 0, title 8, description 16, users 24, embedSources
    /// 32, embeddedFileSizeLimitBytes 36, unassignedLabel 40, notApplicableLabel 48, 56 bytes in
    /// total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvProjectProperties {
        public IntPtr id;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string title;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string description;
        public IntPtr users;
        public bool embedSources;
        /// <summary>
        /// A signed 32-bit byte count, so the largest limit it can express is int.MaxValue bytes,
        /// just under 2 GiB.
        /// </summary>
        public int embeddedFileSizeLimitBytes;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string unassignedLabel;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string notApplicableLabel;
    }

    /// <summary>
    /// host is at 0, port at 8, userName at 16 and password at 24 in a 64-bit process, 32 bytes in
    /// total. port is an int, so values outside 0 to 65535 can be represented and are not rejected
    /// here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvProxyProperties {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string host;
        public int port;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string userName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string password;
    }

    /// <summary>
    /// A query type and a scope option inline, with everything else by address. Offsets in a 64-bit
    /// process: queryType 0, scopeItems 8, reachOptionSettings 16, userProfiles 24, scopeUserOption
    /// 32, textSearchOption 40, codingQueryOption 48, wordFrequencyOption 56, 64 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvQueryExtendedProperties {
        public Int32 queryType;
        public IntPtr scopeItems;
        public IntPtr reachOptionSettings;
        public IntPtr userProfiles;
        public Int32 scopeUserOption;
        public IntPtr textSearchOption;
        public IntPtr codingQueryOption;
        public IntPtr wordFrequencyOption;
    }

    /// <summary>
    /// Two addresses, so general and extended properties are allocated and read as separate native
    /// blocks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvQueryProperties {
        public IntPtr generalProperties;
        public IntPtr extendedProperties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvQuerySaveExistingSettings {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string saveExistingSetId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string saveExistingNodeId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvQuerySaveNewSettings {
        public int saveNewOption;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string saveNewNodeFolderId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string saveNewNodeParentNodeId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string saveNewItemName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string saveNewItemDescription;
    }

    /// <summary>
    /// Both the new-settings and existing-settings addresses are always present as fields. Which of
    /// them is read for a given saveOption is not decided in this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvQuerySaveSettings {
        public int saveOption;
        public IntPtr saveNewSettings;
        public IntPtr saveExistingSettings;
    }

    /// <summary>
    /// Six ints forming three start-and-length pairs, 24 bytes, blittable, with no padding. A new
    /// managed value has all six set to zero, so unused Y and Z pairs stay zero unless the caller
    /// sets them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRange {
        public int start;
        public int length;
        public int startY;
        public int lengthY;
        public int startZ;
        public int lengthZ;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRangeArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// Three Int32 values, 12 bytes and blittable, so its bytes match the native layout without
    /// conversion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReachOption {
        public Int32 contentType;
        public Int32 contextType;
        public Int32 spreadCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReachOptionArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// genericReachLevel is at 0 and the customReachOptons address at 8 in a 64-bit process, 16
    /// bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReachOptionSettings {
        public Int32 genericReachLevel;
        public IntPtr customReachOptons;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRedoGroupOldResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRedoOldResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    /// <summary>
    /// A string id followed by two Int32 values at 8 and 12 in a 64-bit process, 16 bytes with no
    /// padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReferenceContext {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string referenceId;
        public Int32 contextType;
        public Int32 spreadCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReferenceContextArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// referenceId is at 0, referenceTypeId at 8, sourceId at 16, nodeId at 24, the range address
    /// at 32 and createdDate at 40 in a 64-bit process, 48 bytes in total. The range itself sits
    /// behind a pointer, not inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReferenceRange {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string referenceId;
        public int referenceTypeId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string sourceId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string nodeId;
        public IntPtr range;
        public Int64 createdDate;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReferenceRangeArray {
        public IntPtr array;
        public int count;
    }

    /// <summary>
    /// The same field order and offsets as nvReferenceRange, but every id is a raw IntPtr. All
    /// fields are blittable, so the marshaler neither allocates nor frees strings for them, and a
    /// reader has to convert the ids itself.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReferenceRangeId {
        public IntPtr referenceId;
        public Int32 referenceTypeId;
        public IntPtr sourceId;
        public IntPtr nodeId;
        public IntPtr range;
        public Int64 createdDate;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReferenceRangeIdArray {
        public IntPtr array;
        public int count;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRenameFolderResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvReorderAttributesForClassificationResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvResetStopWordsForIndexLanguageResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRevertToLastSavePointOldResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool isRevertedToLastSavePoint;
    }

    /// <summary>
    /// resultNode is at 32, wordFrequencyCounts at 40 and wordFrequencyRegistrationScopeItems at 48
    /// in a 64-bit process, 56 bytes in total. nvRunQueryResultStruct has the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRunAdHocQueryResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string resultNode;
        public IntPtr wordFrequencyCounts;
        public IntPtr wordFrequencyRegistrationScopeItems;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvRunQueryResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string resultNode;
        public IntPtr wordFrequencyCounts;
        public IntPtr wordFrequencyRegistrationScopeItems;
    }

    /// <summary>
    /// Differs from nvSaveResultStruct below only by the trailing isSaved flag at 28. Both structs
    /// are 32 bytes, because the flag fills the padding after Undoable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvSaveOldResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
        public bool isSaved;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct nvSaveResultStruct {
        public int ErrorCode;
        public bool Cancelled;
        public UInt64 RequestId;
        public UInt64 RevisionId;
        public bool Undoable;
    }
}
