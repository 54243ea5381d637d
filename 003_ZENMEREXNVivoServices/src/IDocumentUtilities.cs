namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// This service provides static utility functions for document conversion.
    /// </summary>
    public interface IDocumentUtilities
    {
        /// <summary>
        /// Sets path to LibreOffice installation.
        /// Set path to LibreOffice binaries (soffice.exe/soffice.bin).
        /// Pass the empty string to clear path. This does not check whether the path is valid - it is the caller's responsibility. If no valid path is set then default paths will be searched for selected and any other LibreOffice version installed binaries.
        /// </summary>
        /// <param name="libreOfficePath">LibreOffice installation path</param>
        void SetLibreOfficeInstallationPath(string libreOfficePath);

        /// <summary>
        /// Converts document and gets plain text in one sweep for the resulting ODT file.
        /// Converts a document to ODT format, and extracts plain text from the ODT file. Specify the file path to save the converted ODT file and the text in plainTextFilePath. Set plainTextFilePath to the empty string if you need ODT file only.
        /// </summary>
        /// <param name="sourcePath">source path</param>
        /// <param name="mimeType">MIME type</param>
        /// <param name="encoding">encoding</param>
        /// <param name="odtFilePath">resulting output ODT file path</param>
        /// <param name="plainTextFilePath">resulting output plain text file path</param>
        /// <returns><see cref="OdtConversionResult"/></returns>
        OdtConversionResult ConvertDocumentToOdtAndGetPlainText(string sourcePath, string mimeType, string encoding, out string odtFilePath, out string plainTextFilePath);

        /// <summary>
        /// Converts document to ODT.
        /// Converts a document to ODT format. Specify the file path to save the converted ODT file.
        /// </summary>
        /// <param name="sourcePath">source path</param>
        /// <param name="mimeType">MIME type</param>
        /// <param name="encoding">encoding</param>
        /// <param name="odtFilePath">resulting output ODT file path</param>
        /// <returns><see cref="OdtConversionResult"/></returns>
        OdtConversionResult ConvertDocumentToOdt(string sourcePath, string mimeType, string encoding, out string odtFilePath);

        /// <summary>
        /// Gets the plain text in a ODT file.
        /// Given an ODT file format, gets the plain (no RTF formatting) content from the body of the ODT file. Pictures are replaced with the placeholder '\uFFFC'.
        /// </summary>
        /// <param name="sourceFile">source path to a ODT file</param>
        /// <param name="plainTextFilePath">resulting plain text file path</param>
        /// <returns><see cref="OdtConversionResult"/></returns>
        OdtConversionResult GetPlainTextForOdt(string sourceFile, out string plainTextFilePath);

        /// <summary>
        /// Converts from ODT to DOC(.doc).
        /// Converts an ODT file into MS Word binary DOC format (.doc). Specify the secoond argument for saving the converted .doc file.
        /// </summary>
        /// <param name="sourcePath">source ODT path</param>
        /// <param name="docFilePath">resulting DOC file path</param>
        /// <returns><see cref="OdtConversionResult"/></returns>
        OdtConversionResult ConvertOdtToDoc(string sourcePath, out string docFilePath);
    }

    /// <summary>
    /// CreateQueryErrorCodes
    /// </summary>
    public enum CreateQueryErrorCodes
    {
        /// <summary>
        /// Every enum here gives its OK member the value 0, and default(T) of any C# enum is 0, so
        /// a result code that was never assigned reads as success. Keep OK at 0 so a zero from any
        /// enum still means success.
        /// </summary>
        CREATEQUERY_OK = 0,
        CREATEQUERY_ERROR_FAILED = 1,
        /// <summary>
        /// NAME_EMPTY is 2 here but 5 in CreateVideoErrorCodes, and other shared meanings differ
        /// the same way. Compare a code only against members of its own enum, never by raw number
        /// across enums.
        /// </summary>
        CREATEQUERY_ERROR_NAME_EMPTY = 2,
        CREATEQUERY_ERROR_NAME_NOT_UNIQUE = 3,
        CREATEQUERY_ERROR_NAME_HAS_INVALID_CHARACTERS = 4,
        CREATEQUERY_ERROR_FIELD_TOO_LONG = 5,
        CREATEQUERY_ERROR_PARENT_FOLDER_INVALID = 6,
        CREATEQUERY_ERROR_QUERY_TYPE_INVALID = 7,
        CREATEQUERY_ERROR_SCOPE_ITMES_INVALID = 8,
        CREATEQUERY_ERROR_REACH_OPTIONS_INVALID = 9,
        CREATEQUERY_ERROR_USER_PROFILE_INVALID = 10,
        CREATEQUERY_ERROR_USER_SCOPE_OPTION_INVALID = 11,
        CREATEQUERY_ERROR_TEXT_SEARCH_OPTION_INVALID = 12,
        CREATEQUERY_ERROR_CODING_QUERY_OPTION_INVALID = 13,
        CREATEQUERY_ERROR_WORD_FREQUENCY_OPTION_INVALID = 14,
        /// <summary>
        /// The values run 0 through 15 with no gaps. A new member should take 16 rather than reuse
        /// a number, since callers may already store or switch on the existing integers.
        /// </summary>
        CREATEQUERY_ERROR_RESERVED_ID = 15
    }

    /// <summary>
    /// CreateShortcutsErrorCodes
    /// </summary>
    public enum CreateShortcutsErrorCodes
    {
        CREATESHORTCUTS_OK = 0,
        /// <summary>
        /// The value 100 is declared second yet sorts last. The order of declaration has no effect
        /// because every value is explicit. Every enum in this file with a *_UUID member gives it
        /// 100, which keeps it clear of the counted codes 1, 2, 3 and so on.
        /// </summary>
        CREATESHORTCUTS_ERROR_FOLDERID_UUID = 100,
        CREATESHORTCUTS_ERROR_FAILED = 1,
        CREATESHORTCUTS_ERROR_INVALID_BUSINESSOBJECT = 2,
        CREATESHORTCUTS_ERROR_INVALID_FOLDER = 3
    }

    /// <summary>
    /// CreateVideoErrorCodes
    /// </summary>
    public enum CreateVideoErrorCodes
    {
        CREATEVIDEO_OK = 0,
        CREATEVIDEO_ERROR_FAILED = 1,
        CREATEVIDEO_ERROR_NAME_NOT_UNIQUE = 2,
        CREATEVIDEO_ERROR_NAME_HAS_INVALIDCHARACTERS = 3,
        CREATEVIDEO_ERROR_NAME_TOO_LONG = 4,
        CREATEVIDEO_ERROR_NAME_EMPTY = 5,
        CREATEVIDEO_ERROR_DESCRIPTION_TOO_LONG = 6,
        CREATEVIDEO_ERROR_INVALID_CLASSIFICATION = 7,
        CREATEVIDEO_ERROR_INVALID_ATTRIBUTE_VALUES = 8
    }

    /// <summary>
    /// DeleteErrorCodes
    /// </summary>
    public enum DeleteErrorCodes
    {
        DELETE_OK = 0,
        DELETE_ERROR_FAILED = 1
    }

    /// <summary>
    /// DeleteFoldersErrorCodes
    /// </summary>
    public enum DeleteFoldersErrorCodes
    {
        DELETEFOLDERS_OK = 0,
        DELETEFOLDERS_ERROR_FAILED = 1,
        DELETEFOLDERS_ERROR_CANNOT_DELETE_SYSTEM_FOLDER = 2,
        DELETEFOLDERS_ERROR_NO_SUCH_FOLDER = 3
    }

    /// <summary>
    /// DisableConsoleLoggingErrorCodes
    /// </summary>
    public enum DisableConsoleLoggingErrorCodes
    {
        /// <summary>
        /// This enum has only OK. Casting any other integer to it still succeeds in C#, so check
        /// unexpected values with Enum.IsDefined rather than assume a named member came back.
        /// </summary>
        DISABLECONSOLELOGGING_OK = 0
    }

    /// <summary>
    /// DropAccessLevelErrorCodes
    /// </summary>
    public enum DropAccessLevelErrorCodes
    {
        DROPACCESSLEVEL_OK = 0
    }

    /// <summary>
    /// EnableConsoleLoggingErrorCodes
    /// </summary>
    public enum EnableConsoleLoggingErrorCodes
    {
        ENABLECONSOLELOGGING_OK = 0
    }

    /// <summary>
    /// EndDocumentConversionErrorCodes
    /// </summary>
    public enum EndDocumentConversionErrorCodes
    {
        ENDDOCUMENTCONVERSION_OK = 0,
        ENDDOCUMENTCONVERSION_ERROR_FAILED = 1
    }

    /// <summary>
    /// EnterEditModeErrorCodes
    /// </summary>
    public enum EnterEditModeErrorCodes
    {
        ENTEREDITMODE_OK = 0,
        ENTEREDITMODE_ERROR_ID_UUID = 100,
        /// <summary>
        /// Code 1 is TIMED_OUT here, and there is no FAILED member. Do not read 1 as a generic
        /// failure for this enum.
        /// </summary>
        ENTEREDITMODE_ERROR_TIMED_OUT = 1,
        ENTEREDITMODE_ERROR_ALREADY_EXCLUSIVELY_LOCKED = 2
    }

    public struct EnterEditModeOptionalArguments
    {
        /// <summary>
        /// A const string is copied into each calling assembly at compile time. Changing this value
        /// therefore only reaches callers once they are rebuilt. The struct holds no instance state
        /// and needs no instance to read the key.
        /// </summary>
        public const string TIMEOUT = "timeout";
    }

    /// <summary>
    /// ExportClassificationMatrixErrorCodes
    /// </summary>
    public enum ExportClassificationMatrixErrorCodes
    {
        EXPORTCLASSIFICATIONMATRIX_OK = 0,
        EXPORTCLASSIFICATIONMATRIX_ERROR_FAILED = 1,
        EXPORTCLASSIFICATIONMATRIX_ERROR_UNSUPPORTED_EXPORT_TYPE = 2
    }

    /// <summary>
    /// ExportErrorCodes
    /// </summary>
    public enum ExportErrorCodes
    {
        EXPORT_OK = 0,
        /// <summary>
        /// Like the other *_UUID members, this one is 100 and is declared right after OK. Codes 1
        /// to 6 are counted separately from it.
        /// </summary>
        EXPORT_ERROR_ID_UUID = 100,
        EXPORT_ERROR_FAILED = 1,
        EXPORT_ERROR_NO_SUCH_ITEM = 2,
        EXPORT_ERROR_NOT_A_SOURCE = 3,
        EXPORT_ERROR_CONVERSION_FAILED = 4,
        EXPORT_ERROR_UNSUPPORTED_CONVERSION = 5,
        EXPORT_ERROR_INVALID_ENTITY_TYPE = 6
    }

    public struct ExportOptionalArguments
    {
        /// <summary>
        /// These keys mix lower case and camelCase ("encoding", "isNodeSummaryView"). They are
        /// consts, so they are inlined into callers, and a renamed value must be rebuilt everywhere
        /// it is used.
        /// </summary>
        public const string ENCODING = "encoding";
        public const string METADATA = "metadata";
        public const string ISNODESUMMARYVIEW = "isNodeSummaryView";
        public const string LISTVIEWSORTKEY = "listViewSortKey";
        public const string LISTVIEWSORTDESCENDING = "listViewSortDescending";
        public const string LISTVIEWBUSOBJDATEFORMAT = "listViewBusObjDateFormat";
    }

    /// <summary>
    /// FetchDataErrorCodes
    /// </summary>
    public enum FetchDataErrorCodes
    {
        FETCHDATA_OK = 0,
        FETCHDATA_ERROR_ID_UUID = 100,
        /// <summary>
        /// Here 1 means NO_SUCH_BUSINESS_OBJECT, not FAILED. Code 1 does not carry one fixed
        /// meaning across these enums.
        /// </summary>
        FETCHDATA_ERROR_NO_SUCH_BUSINESS_OBJECT = 1
    }

    /// <summary>
    /// FetchNodeReferencesContentErrorCodes
    /// </summary>
    public enum FetchNodeReferencesContentErrorCodes
    {
        FETCHNODEREFERENCESCONTENT_OK = 0,
        FETCHNODEREFERENCESCONTENT_ERROR_FAILED = 1,
        FETCHNODEREFERENCESCONTENT_ERROR_NO_SUCH_REFERENCE_IDS = 2
    }

    /// <summary>
    /// FetchNodeReferencesPlainTextContentErrorCodes
    /// </summary>
    public enum FetchNodeReferencesPlainTextContentErrorCodes
    {
        FETCHNODEREFERENCESPLAINTEXTCONTENT_OK = 0,
        FETCHNODEREFERENCESPLAINTEXTCONTENT_ERROR_FAILED = 1,
        FETCHNODEREFERENCESPLAINTEXTCONTENT_ERROR_NO_SUCH_REFERENCE_IDS = 2
    }

    /// <summary>
    /// FetchWaveformDataErrorCodes
    /// </summary>
    public enum FetchWaveformDataErrorCodes
    {
        FETCHWAVEFORMDATA_OK = 0,
        FETCHWAVEFORMDATA_ERROR_ID_UUID = 100,
        /// <summary>
        /// NOT_A_STREAM_SOURCE (2) is kept apart from NO_SUCH_BUSINESS_OBJECT (1). A caller can
        /// therefore tell a missing object from one of the wrong kind.
        /// </summary>
        FETCHWAVEFORMDATA_ERROR_NO_SUCH_BUSINESS_OBJECT = 1,
        FETCHWAVEFORMDATA_ERROR_NOT_A_STREAM_SOURCE = 2
    }

    /// <summary>
    /// FindLinkedBusinessObjectErrorCodes
    /// </summary>
    public enum FindLinkedBusinessObjectErrorCodes
    {
        FINDLINKEDBUSINESSOBJECT_OK = 0,
        FINDLINKEDBUSINESSOBJECT_ERROR_MEMOID_UUID = 100,
        FINDLINKEDBUSINESSOBJECT_ERROR_FAILED = 1
    }

    /// <summary>
    /// FindLinkedMemoErrorCodes
    /// </summary>
    public enum FindLinkedMemoErrorCodes
    {
        FINDLINKEDMEMO_OK = 0,
        FINDLINKEDMEMO_ERROR_BUSINESSOBJECTID_UUID = 100,
        FINDLINKEDMEMO_ERROR_FAILED = 1
    }

    /// <summary>
    /// FindNodeIdByNameErrorCodes
    /// </summary>
    public enum FindNodeIdByNameErrorCodes
    {
        FINDNODEIDBYNAME_OK = 0,
        FINDNODEIDBYNAME_ERROR_PARENTFOLDERID_UUID = 100,
        FINDNODEIDBYNAME_ERROR_FAILED = 1
    }

    /// <summary>
    /// FindNodesCodingSourceErrorCodes
    /// </summary>
    public enum FindNodesCodingSourceErrorCodes
    {
        FINDNODESCODINGSOURCE_OK = 0,
        FINDNODESCODINGSOURCE_ERROR_SOURCEID_UUID = 100,
        FINDNODESCODINGSOURCE_ERROR_FAILED = 1
    }

    /// <summary>
    /// FindNodesCodingSourceRangesErrorCodes
    /// </summary>
    public enum FindNodesCodingSourceRangesErrorCodes
    {
        FINDNODESCODINGSOURCERANGES_OK = 0,
        FINDNODESCODINGSOURCERANGES_ERROR_FAILED = 1
    }

    /// <summary>
    /// FindNodesCodingSourcesErrorCodes
    /// </summary>
    public enum FindNodesCodingSourcesErrorCodes
    {
        FINDNODESCODINGSOURCES_OK = 0,
        FINDNODESCODINGSOURCES_ERROR_FAILED = 1
    }

    /// <summary>
    /// FinishedFetchingDataErrorCodes
    /// </summary>
    public enum FinishedFetchingDataErrorCodes
    {
        FINISHEDFETCHINGDATA_OK = 0,
        FINISHEDFETCHINGDATA_ERROR_FAILED = 1,
        FINISHEDFETCHINGDATA_ERROR_INVALID_URL = 2
    }

    /// <summary>
    /// GenericTypeEnum
    /// </summary>
    internal enum GenericTypeEnum
    {
        /// <summary>
        /// GenericTypeNull is 0, so default(GenericTypeEnum) is Null. The members run 0x0 to 0x10
        /// (0 to 16), seventeen contiguous values with explicit numbers, so reordering them changes
        /// nothing. The enum is internal and is not visible outside this assembly.
        /// </summary>
        GenericTypeNull = 0,
        GenericTypeBool = 0x1,
        GenericTypeInt8 = 0x2,
        GenericTypeUInt8 = 0x3,
        GenericTypeInt16 = 0x4,
        GenericTypeUInt16 = 0x5,
        GenericTypeInt32 = 0x6,
        GenericTypeUInt32 = 0x7,
        GenericTypeInt64 = 0x8,
        GenericTypeUInt64 = 0x9,
        GenericTypeFloat32 = 0xa,
        GenericTypeFloat64 = 0xb,
        GenericTypeString = 0xc,
        GenericTypeBuffer = 0xd,
        GenericTypeTimestamp = 0xe,
        GenericTypeArray = 0xf,
        /// <summary>
        /// Dictionary is the highest value at 0x10 (16). A new member should take 0x11 rather than
        /// shift an existing number.
        /// </summary>
        GenericTypeDictionary = 0x10
    }

    /// <summary>
    /// GetAbsolutePathToObjectErrorCodes
    /// </summary>
    public enum GetAbsolutePathToObjectErrorCodes
    {
        GETABSOLUTEPATHTOOBJECT_OK = 0,
        GETABSOLUTEPATHTOOBJECT_ERROR_ID_UUID = 100,
        GETABSOLUTEPATHTOOBJECT_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetAllFoldersErrorCodes
    /// </summary>
    public enum GetAllFoldersErrorCodes
    {
        GETALLFOLDERS_OK = 0
    }

    /// <summary>
    /// GetAttributePropertiesErrorCodes
    /// </summary>
    public enum GetAttributePropertiesErrorCodes
    {
        GETATTRIBUTEPROPERTIES_OK = 0,
        GETATTRIBUTEPROPERTIES_ERROR_ATTRIBUTEID_UUID = 100,
        GETATTRIBUTEPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetClassificationFolderContentsErrorCodes
    /// </summary>
    public enum GetClassificationFolderContentsErrorCodes
    {
        GETCLASSIFICATIONFOLDERCONTENTS_OK = 0,
        GETCLASSIFICATIONFOLDERCONTENTS_ERROR_FOLDERID_UUID = 100,
        GETCLASSIFICATIONFOLDERCONTENTS_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetClassificationLayoutErrorCodes
    /// </summary>
    public enum GetClassificationLayoutErrorCodes
    {
        GETCLASSIFICATIONLAYOUT_OK = 0,
        GETCLASSIFICATIONLAYOUT_ERROR_CLASSIFICATIONID_UUID = 100,
        GETCLASSIFICATIONLAYOUT_ERROR_FAILED = 1,
        GETCLASSIFICATIONLAYOUT_ERROR_INVALID_CLASSIFICATION = 2
    }

    /// <summary>
    /// GetClassificationPropertiesErrorCodes
    /// </summary>
    public enum GetClassificationPropertiesErrorCodes
    {
        GETCLASSIFICATIONPROPERTIES_OK = 0,
        GETCLASSIFICATIONPROPERTIES_ERROR_CLASSIFICATIONID_UUID = 100,
        GETCLASSIFICATIONPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetCurrentProjectSizeErrorCodes
    /// </summary>
    public enum GetCurrentProjectSizeErrorCodes
    {
        GETCURRENTPROJECTSIZE_OK = 0,
        GETCURRENTPROJECTSIZE_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetCurrentStructureAsDotFileErrorCodes
    /// </summary>
    public enum GetCurrentStructureAsDotFileErrorCodes
    {
        GETCURRENTSTRUCTUREASDOTFILE_OK = 0
    }

    /// <summary>
    /// GetDatasetExtendedPropertiesErrorCodes
    /// </summary>
    public enum GetDatasetExtendedPropertiesErrorCodes
    {
        GETDATASETEXTENDEDPROPERTIES_OK = 0,
        GETDATASETEXTENDEDPROPERTIES_ERROR_ID_UUID = 100,
        GETDATASETEXTENDEDPROPERTIES_ERROR_FAILED = 1,
        GETDATASETEXTENDEDPROPERTIES_ERROR_INVALID_BUSINESSOBJECT = 2
    }

    /// <summary>
    /// GetDatasetPageErrorCodes
    /// </summary>
    public enum GetDatasetPageErrorCodes
    {
        GETDATASETPAGE_OK = 0,
        GETDATASETPAGE_ERROR_ID_UUID = 100,
        GETDATASETPAGE_ERROR_FAILED = 1,
        GETDATASETPAGE_ERROR_ROWS_PER_PAGE_INVALID = 2,
        GETDATASETPAGE_ERROR_PAGE_NUMBER_OUT_OF_RANGE = 3,
        GETDATASETPAGE_ERROR_VISIBLE_COLUMN_INDEX_OUT_OF_RANGE = 4,
        GETDATASETPAGE_ERROR_COLUMN_FILTER_INVALID = 5,
        GETDATASETPAGE_ERROR_INVALID_BUSINESSOBJECT = 6
    }

    /// <summary>
    /// GetDefaultStopWordsForIndexLanguageErrorCodes
    /// </summary>
    public enum GetDefaultStopWordsForIndexLanguageErrorCodes
    {
        GETDEFAULTSTOPWORDSFORINDEXLANGUAGE_OK = 0,
        GETDEFAULTSTOPWORDSFORINDEXLANGUAGE_ERROR_FAILED = 1,
        GETDEFAULTSTOPWORDSFORINDEXLANGUAGE_ERROR_INVALID_LANGUAGE = 2
    }

    /// <summary>
    /// GetDocumentExtendedPropertiesErrorCodes
    /// </summary>
    public enum GetDocumentExtendedPropertiesErrorCodes
    {
        GETDOCUMENTEXTENDEDPROPERTIES_OK = 0,
        GETDOCUMENTEXTENDEDPROPERTIES_ERROR_ID_UUID = 100,
        GETDOCUMENTEXTENDEDPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetExternalPropertiesErrorCodes
    /// </summary>
    public enum GetExternalPropertiesErrorCodes
    {
        GETEXTERNALPROPERTIES_OK = 0,
        GETEXTERNALPROPERTIES_ERROR_ID_UUID = 100,
        GETEXTERNALPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetFolderContentsErrorCodes
    /// </summary>
    public enum GetFolderContentsErrorCodes
    {
        GETFOLDERCONTENTS_OK = 0,
        GETFOLDERCONTENTS_ERROR_FOLDERID_UUID = 100,
        GETFOLDERCONTENTS_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetFolderPropertiesErrorCodes
    /// </summary>
    public enum GetFolderPropertiesErrorCodes
    {
        GETFOLDERPROPERTIES_OK = 0,
        GETFOLDERPROPERTIES_ERROR_FOLDERID_UUID = 100,
        GETFOLDERPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetFrameworkMatrixLayoutErrorCodes
    /// </summary>
    public enum GetFrameworkMatrixLayoutErrorCodes
    {
        GETFRAMEWORKMATRIXLAYOUT_OK = 0,
        GETFRAMEWORKMATRIXLAYOUT_ERROR_FRAMEWORKMATRIXID_UUID = 100,
        GETFRAMEWORKMATRIXLAYOUT_ERROR_FAILED = 1,
        GETFRAMEWORKMATRIXLAYOUT_ERROR_INVALID_FRAMEWORK_MATRIX = 2
    }

    /// <summary>
    /// GetGuidsErrorCodes
    /// </summary>
    public enum GetGuidsErrorCodes
    {
        GETGUIDS_OK = 0
    }

    /// <summary>
    /// GetIndexLanguageErrorCodes
    /// </summary>
    public enum GetIndexLanguageErrorCodes
    {
        GETINDEXLANGUAGE_OK = 0,
        GETINDEXLANGUAGE_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetMaxItemSizeErrorCodes
    /// </summary>
    public enum GetMaxItemSizeErrorCodes
    {
        GETMAXITEMSIZE_OK = 0,
        GETMAXITEMSIZE_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetMaxProjectSizeErrorCodes
    /// </summary>
    public enum GetMaxProjectSizeErrorCodes
    {
        GETMAXPROJECTSIZE_OK = 0,
        GETMAXPROJECTSIZE_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetMemoLinkFolderContentsErrorCodes
    /// </summary>
    public enum GetMemoLinkFolderContentsErrorCodes
    {
        GETMEMOLINKFOLDERCONTENTS_OK = 0,
        /// <summary>
        /// Code 1 is named GET_MEMOLINK_FAILED here instead of the usual *_ERROR_FAILED. It still
        /// sits at 1, the slot other enums use for FAILED.
        /// </summary>
        GETMEMOLINKFOLDERCONTENTS_ERROR_GET_MEMOLINK_FAILED = 1
    }

    /// <summary>
    /// GetMultipleNodePropertiesErrorCodes
    /// </summary>
    public enum GetMultipleNodePropertiesErrorCodes
    {
        GETMULTIPLENODEPROPERTIES_OK = 0,
        GETMULTIPLENODEPROPERTIES_ERROR_FAILED = 1,
        GETMULTIPLENODEPROPERTIES_ERROR_NO_SUCH_NODE_ID = 2
    }

    /// <summary>
    /// GetMultipleSourcePropertiesErrorCodes
    /// </summary>
    public enum GetMultipleSourcePropertiesErrorCodes
    {
        GETMULTIPLESOURCEPROPERTIES_OK = 0,
        GETMULTIPLESOURCEPROPERTIES_ERROR_FAILED = 1,
        GETMULTIPLESOURCEPROPERTIES_ERROR_NO_SUCH_SOURCE_ID = 2
    }

    /// <summary>
    /// GetNodeFolderContentsErrorCodes
    /// </summary>
    public enum GetNodeFolderContentsErrorCodes
    {
        GETNODEFOLDERCONTENTS_OK = 0,
        GETNODEFOLDERCONTENTS_ERROR_FOLDERID_UUID = 100,
        GETNODEFOLDERCONTENTS_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetNodePropertiesErrorCodes
    /// </summary>
    public enum GetNodePropertiesErrorCodes
    {
        GETNODEPROPERTIES_OK = 0,
        GETNODEPROPERTIES_ERROR_NODEID_UUID = 100,
        GETNODEPROPERTIES_ERROR_FAILED = 1,
        GETNODEPROPERTIES_ERROR_NO_SUCH_NODE_ID = 2
    }

    /// <summary>
    /// GetNodeRelatedCountsErrorCodes
    /// </summary>
    public enum GetNodeRelatedCountsErrorCodes
    {
        GETNODERELATEDCOUNTS_OK = 0,
        GETNODERELATEDCOUNTS_ERROR_NODEID_UUID = 100,
        GETNODERELATEDCOUNTS_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetNodeSummaryItemsErrorCodes
    /// </summary>
    public enum GetNodeSummaryItemsErrorCodes
    {
        GETNODESUMMARYITEMS_OK = 0,
        /// <summary>
        /// This enum has only OK and the 100 code, with no FAILED at 1. Any other value cast into
        /// it is not a defined member.
        /// </summary>
        GETNODESUMMARYITEMS_ERROR_NODEID_UUID = 100
    }

    /// <summary>
    /// GetPDFExtendedPropertiesErrorCodes
    /// </summary>
    public enum GetPDFExtendedPropertiesErrorCodes
    {
        GETPDFEXTENDEDPROPERTIES_OK = 0,
        GETPDFEXTENDEDPROPERTIES_ERROR_ID_UUID = 100,
        GETPDFEXTENDEDPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetPasswordSpecificationsErrorCodes
    /// </summary>
    public enum GetPasswordSpecificationsErrorCodes
    {
        GETPASSWORDSPECIFICATIONS_OK = 0
    }

    /// <summary>
    /// GetPlainTextErrorCodes
    /// </summary>
    public enum GetPlainTextErrorCodes
    {
        GETPLAINTEXT_OK = 0,
        GETPLAINTEXT_ERROR_ID_UUID = 100,
        GETPLAINTEXT_ERROR_FAILED = 1,
        /// <summary>
        /// INVALID_BUSINESS_OBJECT (2) and NOT_A_SOURCE (3) are separate codes from FAILED (1), so
        /// callers can branch on the reason. New reasons should go at 4 onward.
        /// </summary>
        GETPLAINTEXT_ERROR_INVALID_BUSINESS_OBJECT = 2,
        GETPLAINTEXT_ERROR_NOT_A_SOURCE = 3
    }

    /// <summary>
    /// GetProjectIdentifierErrorCodes
    /// </summary>
    public enum GetProjectIdentifierErrorCodes
    {
        GETPROJECTIDENTIFIER_OK = 0,
        GETPROJECTIDENTIFIER_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetProjectPropertiesErrorCodes
    /// </summary>
    public enum GetProjectPropertiesErrorCodes
    {
        GETPROJECTPROPERTIES_OK = 0,
        GETPROJECTPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetProjectTitleErrorCodes
    /// </summary>
    public enum GetProjectTitleErrorCodes
    {
        GETPROJECTTITLE_OK = 0,
        GETPROJECTTITLE_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetQueryExtendedPropertiesErrorCodes
    /// </summary>
    public enum GetQueryExtendedPropertiesErrorCodes
    {
        GETQUERYEXTENDEDPROPERTIES_OK = 0,
        GETQUERYEXTENDEDPROPERTIES_ERROR_QUERYID_UUID = 100,
        GETQUERYEXTENDEDPROPERTIES_ERROR_FAILED = 1,
        GETQUERYEXTENDEDPROPERTIES_ERROR_INVALID_BUSINESSOBJECT = 2
    }

    /// <summary>
    /// GetQuerySaveSettingsErrorCodes
    /// </summary>
    public enum GetQuerySaveSettingsErrorCodes
    {
        GETQUERYSAVESETTINGS_OK = 0,
        GETQUERYSAVESETTINGS_ERROR_QUERYID_UUID = 100,
        GETQUERYSAVESETTINGS_ERROR_FAILED = 1,
        GETQUERYSAVESETTINGS_ERROR_INVALID_BUSINESSOBJECT = 2
    }

    /// <summary>
    /// GetReadPasswordHintErrorCodes
    /// </summary>
    public enum GetReadPasswordHintErrorCodes
    {
        GETREADPASSWORDHINT_OK = 0
    }

    /// <summary>
    /// GetResourceURLErrorCodes
    /// </summary>
    public enum GetResourceURLErrorCodes
    {
        /// <summary>
        /// A single OK member with a trailing comma. Any nonzero value received for this enum is
        /// undefined.
        /// </summary>
        GETRESOURCEURL_OK = 0,
    }

    /// <summary>
    /// GetShortcutFolderContentsErrorCodes
    /// </summary>
    public enum GetShortcutFolderContentsErrorCodes
    {
        GETSHORTCUTFOLDERCONTENTS_OK = 0,
        GETSHORTCUTFOLDERCONTENTS_ERROR_FOLDERID_UUID = 100,
        GETSHORTCUTFOLDERCONTENTS_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetSourceErrorCodes
    /// </summary>
    public enum GetSourceErrorCodes
    {
        GETSOURCE_OK = 0,
        /// <summary>
        /// The member is named GUID_UUID rather than ID_UUID, yet it keeps the value 100 like every
        /// other *_UUID member.
        /// </summary>
        GETSOURCE_ERROR_GUID_UUID = 100,
        GETSOURCE_ERROR_FAILED = 1,
        GETSOURCE_ERROR_NO_SUCH_SOURCE_ID = 2
    }

    /// <summary>
    /// GetSourcePropertiesErrorCodes
    /// </summary>
    public enum GetSourcePropertiesErrorCodes
    {
        GETSOURCEPROPERTIES_OK = 0,
        GETSOURCEPROPERTIES_ERROR_DOCUMENTID_UUID = 100,
        GETSOURCEPROPERTIES_ERROR_FAILED = 1,
        GETSOURCEPROPERTIES_ERROR_NO_SUCH_SOURCE_ID = 2
    }

    /// <summary>
    /// GetStopWordsForIndexLanguageErrorCodes
    /// </summary>
    public enum GetStopWordsForIndexLanguageErrorCodes
    {
        GETSTOPWORDSFORINDEXLANGUAGE_OK = 0,
        GETSTOPWORDSFORINDEXLANGUAGE_ERROR_FAILED = 1,
        GETSTOPWORDSFORINDEXLANGUAGE_ERROR_INVALID_LANGUAGE = 2
    }

    /// <summary>
    /// GetStreamExtendedPropertiesErrorCodes
    /// </summary>
    public enum GetStreamExtendedPropertiesErrorCodes
    {
        GETSTREAMEXTENDEDPROPERTIES_OK = 0,
        GETSTREAMEXTENDEDPROPERTIES_ERROR_ID_UUID = 100,
        GETSTREAMEXTENDEDPROPERTIES_ERROR_FAILED = 1
    }

    /// <summary>
    /// GetSupportedExportFormatsForSourceErrorCodes
    /// </summary>
    public enum GetSupportedExportFormatsForSourceErrorCodes
    {
        GETSUPPORTEDEXPORTFORMATSFORSOURCE_OK = 0,
        GETSUPPORTEDEXPORTFORMATSFORSOURCE_ERROR_ID_UUID = 100,
        GETSUPPORTEDEXPORTFORMATSFORSOURCE_ERROR_FAILED = 1,
        GETSUPPORTEDEXPORTFORMATSFORSOURCE_ERROR_NO_SUCH_ITEM = 2,
        GETSUPPORTEDEXPORTFORMATSFORSOURCE_ERROR_NOT_A_SOURCE = 3
    }

    /// <summary>
    /// GetUserRoleLevelErrorCodes
    /// </summary>
    public enum GetUserRoleLevelErrorCodes
    {
        GETUSERROLELEVEL_OK = 0
    }

    /// <summary>
    /// GetWritePasswordHintErrorCodes
    /// </summary>
    public enum GetWritePasswordHintErrorCodes
    {
        GETWRITEPASSWORDHINT_OK = 0
    }

    /// <summary>
    /// HasCodeEntireErrorCodes
    /// </summary>
    public enum HasCodeEntireErrorCodes
    {
        /// <summary>
        /// OK 0, UUID 100, FAILED 1. This is the same three-value pattern as
        /// GetAbsolutePathToObjectErrorCodes and the other lookup enums, so shared handling can
        /// rely on these three numbers.
        /// </summary>
        HASCODEENTIRE_OK = 0,
        HASCODEENTIRE_ERROR_SOURCEID_UUID = 100,
        HASCODEENTIRE_ERROR_FAILED = 1
    }
}
