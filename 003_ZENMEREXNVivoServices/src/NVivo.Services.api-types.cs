using System;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
	/// C# structs default to sequential layout, so _data and _length keep this order in memory.
	/// _length is 64-bit on every platform, while IntPtr is 4 or 8 bytes depending on the process.
	/// </summary>
	internal struct Buffer
	{
		public IntPtr _data;
		public long _length;
	}

	public enum AreTransactionsPendingOldErrorCodes
	{
		ARETRANSACTIONSPENDINGOLD_OK = 0, // Success
		ARETRANSACTIONSPENDINGOLD_ERROR_FAILED
	};
}

namespace ZENMEREX.NVivo
{
	/// <summary>
	/// Every member is numbered explicitly, so reordering or removing one does not shift the
	/// others.
	/// </summary>
	public enum BusinessObjectType
	{
		Folder = 0,
		Set = 1,
		Document = 2,
		Memo = 3,
		External = 4,
		Shortcut = 5,
		FoundShortcut = 6,
		Project = 7,
		ProjectUserProfile = 8,
		TextStyle = 9,
		ModelStyle = 10,
		SeeAlsoLink = 11,
		Annotation = 12,
		NodeReference = 13,
		MatrixCell = 14,
		Unused = 15,
		HierarchicalNode = 16,
		NodeMatrix = 17,
		Relationship = 18,
		RelationshipType = 19,
		Attribute = 20,
		AttributeValue = 21,
		TextQuery = 22,
		CodingQuery = 23,
		MatrixCodingQuery = 24,
		CompoundQuery = 25,
		StaticModel = 26,
		DynamicModel = 27,
		LinkReference = 28,
		WordFrequencyQuery = 29,
		/// <summary>
		/// None is 30, not 0, so default(BusinessObjectType) and any field that is never set read
		/// as Folder.
		/// </summary>
		None = 30,
		Audio = 31,
		Video = 32,
		Picture = 33,
		Pdf = 34,
		TranscriptProperty = 35,
		TranscriptRow = 36,
		LogRow = 37,
		PdfPage = 38,
		CodingComparisonQuery = 39,
		ProjectUserGroupMember = 40,
		ServerUserGroupMember = 41,
		ProjectUserGroup = 42,
		ServerUserGroup = 43,
		ItemAuthorisation = 44,
		ServerUserProfile = 45,
		StandaloneUserProfile = 46,
		LoggedEvent = 47,
		Dataset = 48,
		DatasetCell = 49,
		SearchFolder = 50,
		SourceClassification = 51,
		HierarchicalNodeClassification = 52,
		GroupQuery = 53,
		Output = 54,
		Extract = 55,
		Report = 56,
		FrameworkMatrix = 57,
		Summary = 58,
		FrameworkMatrixStyle = 59,
		ResultNode = 60,
		ResultNodeMatrix = 61
	};
}

namespace ZENMEREX.NVivo.Services
{
	public enum ChangeAccessLevelErrorCodes
	{
		CHANGEACCESSLEVEL_OK = 0, // Success
		CHANGEACCESSLEVEL_ERROR_FAILED
	};
}

namespace ZENMEREX.NVivo
{
	public enum CodingSearchItemType
	{
		CodedByNode = 0,
		CodedByAnyClassificationMatchingAttributeToOperandAttributeComparison,
		CodedByAnyClassificationMatchingAttributeToOperandAttributeValueComparison,
		CodedByAnyClassificationMatchingAttributeToOperandValueComparison,
		CodedByEachNodeInList,
		CodedByAnyNodeInList
	};

	public enum CodingSearchOperatorType
	{
		And = 0,
		Or,
		Not,
		Near,
		Preceding,
		Surrounding
	};

	public enum ColumnFilterOperator
	{
		/// <summary>
		/// None takes 0, so Equals starts at 1 and GreaterThanOrEqualTo is 10.
		/// </summary>
		None = 0,
		Equals,
		NotEqual,
		Contains,
		NotContains,
		IsBlank,
		IsNotBlank,
		LessThan,
		GreaterThan,
		LessThanOrEqualTo,
		GreaterThanOrEqualTo
	};

	public enum ComparisonOperator
	{
		/// <summary>
		/// The numbering differs from ColumnFilterOperator. EqualTo is 0 here but Equals is 1
		/// there, and LessThan is 2 here but 7 there, so convert between them by name.
		/// </summary>
		EqualTo = 0, // Given operands are equal.
		NotEquals, // Given operands are not equal.
		LessThan, // The first operand is less than the second operand.
		LessThanOrEqualTo, // The first operand is less than or equal to the second operand.
		GreaterThan, // The first operand is greater than the second operand.
		GreaterThanOrEqualTo // The first operand is greater than or equal to the second operand.
	};

	public enum DatasetColumnDataType
	{
		String = 0,
		Integer,
		Decimal,
		Date,
		DateTime,
		Time,
		Boolean,
		CodeableString,
		CodeableObject
	};

	public enum ExportMatrixDecimalSymbol
	{
		Dot = 0,
		Comma
	};

	public enum ExportMatrixFileFormat
	{
		Excel = 0,
		Text
	};

	public enum ExportMatrixTextQualifier
	{
		None = 0,
		SingleQuote,
		DoubleQuote
	};

	public enum ExternalContentType
	{
		Audio = 0,
		Image,
		PrintedDocument,
		Video
	};

	public enum ExternalType
	{
		FileLink = 0,
		WebLink,
		Other
	};

	public enum FolderCategory
	{
		None = 0,
		Source,
		Node,
		Classification,
		Collection,
		Query,
		Report,
		Model
	};

	public enum FolderContentsType
	{
		None = 0,
		Internal,
		External,
		Memo,
		HierarchicalNode,
		Relationship,
		NodeMatrix,
		Set,
		Shortcut,
		Query,
		Result,
		Model,
		MemoLink,
		SeeAlsoLink,
		Annotation,
		SourceClassification,
		NodeClassification,
		RelationshipType,
		ResultQuery,
		VirtualSearchResults,
		SearchFolder,
		Report,
		Extract,
		FrameworkMatrix,
		Summary
	};

	public enum GenericReachLevel
	{
		None = 0,
		NodeReference,
		ScopeItem,
		Entire,
		Narrow,
		Broad,
		Custom
	};

	public enum ImportClassificationClassificationType
	{
		Node = 0,
		Source
	};

	public enum ImportClassificationFileType
	{
		Text = 0,
		Excel
	};

	public enum ImportClassificationNodeSourceRepresentation
	{
		AsNames = 0,
		AsHeirarchicalNames,
		AsNicknames
	};

	public enum ImportClassificationTextFileHandling
	{
		CreateNew = 0,
		ImportIntoExisting
	};

	public enum ImportDatasetSourceType
	{
		Text = 0,
		Excel,
		ODBC
	};

	public enum IndexingType
	{
		PlainText = 0,
		CompoundSource,
		Dataset,
		Annotation,
		Node,
		NodeReference
	};

	public enum IndexLanguage
	{
		None = 0,
		Dutch,
		EnglishUS,
		French,
		German,
		PortugueseBrazil,
		Chinese,
		Japanese,
		Spanish,
		EnglishUK
	};

	public enum LicenseKeyStatus
	{
		/// <summary>
		/// Unknown is -1, so default(LicenseKeyStatus) is Active, not Unknown. A zero-filled field
		/// reads as Active.
		/// </summary>
		Unknown = -1, // The license key has not been initialized or checked with the license server
		Active = 0,
		PendingActivation,
		Expired,
		Cancelled,
		Deactivated
	};

	public enum LicensingStatus
	{
		/// <summary>
		/// The zero value, and so default(LicensingStatus), is Ok. NoLicenseKey is 2.
		/// </summary>
		Ok = 0, // The license is valid
		ClockTampering, // The host is in a Trial period but the machine clock may have been tampered with (which is illegal)
		NoLicenseKey, // The product doesn't have a Valid license or a Trial period (NOTE: this is the state when uninitialized)
		LicenseExpired, // The product doesn't have a valid license key and the trial period has expired
		PendingActivation, // The product has a valid license key but it needs to be activated
		LicenseDeactivated, // The product has a license key but it has been deactivated
		LicenseCancelled // The product has a license key but it has been cancelled
	};

	public enum LogCategory
	{
		Root = 0, // Root debug logging
		Agent = 1, // NVivo Agent.
		Service = 2, // The Manager Service level logs.
		Mapper = 3, // Pretzel API calls.
		Pretzel = 4, // Pretzel Project logs.
		DbLink = 5, // DB connection
		FileSystem = 6, // File system
		StaticResource = 7, // Static resource
		DocumentConversion = 8, // Document conversion
		Indexing = 9, // Indexing service
		Stack = 10, // Stack tracing logs
		Other = 11 // Other logging
	};

	public enum LogLevel
	{
		/// <summary>
		/// Values rise in declared order, from Debug at 0 to Fatal at 4. Inserting a level
		/// renumbers every level after it.
		/// </summary>
		Debug = 0,
		Info,
		Warning,
		Error,
		Fatal
	};

	public enum NVivoLicenseType
	{
		Trial = 0,
		TimeLimited, // Equivalent to Annual in earlier versions of NVivo
		Perpetual
	};

	[Flags]
	public enum NodeMergeFlags
	{
		/// <summary>
		/// The bit values overlap PasteFlags: 0x2 is MergeChildNodes here and AppendCoding there,
		/// so a cast between the two enums changes the meaning. Combine flags with |; for example,
		/// AppendLinkedMemo | CopyRelationships is 0x5.
		/// </summary>
		None = 0x0, // Do nothing extra
		AppendLinkedMemo = 0x1, // Append linked memos instead of ditching them
		MergeChildNodes = 0x2, // Merge child nodes instead of ditching them
		CopyRelationships = 0x4, // Copy node relationships
		CopySeeAlsoLinks = 0x8, // Copy See-Also links
	};

	public enum ObjectType
	{
		Source = 0, // FlexiBase Object Types, A source/citation record (follows tables)
		Node, // Node record (speculative)
		Folder, // Folder record
		FolderHierarchy, // Folder Hierarchy record (speculative)
		Shortcut, // Shortcut record (speculative)
		UserProfile, // User Profile record (speculative)
		Classification, // Classification record
		Attribute, // Attribute record
		Transaction, // Transaction record
		None // None/Other/Unknown object type
	};

	public enum OdtConversionResult
	{
		Ok = 0, // Was able to convert legacy file to Open Documnent format
		UnknownMimeType, // Mime type is unknown
		Utf8ConversionFailed, // Conversion to UTF8 failed
		UnableToConvertToOdt, // Unable to convert (libreOffice unable to do it)
		UnknownError, // Unknown internal error
		UnableToReadInputFile, // The input file could not be open for reading.
		UnableToLocateLibreOffice // we could not connect to libreOffice server    
	};

	[Flags]
	public enum PasteFlags
	{
		None = 0x0, // Do nothing extra
		AppendLinkedMemo = 0x1, // Append linked memos instead of ditching them
		AppendCoding = 0x2, // Append coding instead of ditching it
		AppendClassification = 0x4, // Append classifications instead of ditching them
	};

	public enum PretzelEntityType
	{
		/// <summary>
		/// Invalid is -1 and BusinessObject is 0, so default(PretzelEntityType) is BusinessObject.
		/// </summary>
		Invalid = -1, // Will only occur in the event of invalid arguments
		BusinessObject = 0, // Generic type (should never be used)
		BusinessContent, // Generic business object with content (should never be used)
		Document, // Document business object
		Memo, // Memo business object
		Folder, // Folder business object
		Node, // Node business object
		UserProfile, // User Profile business object
		StreamSource, // Stream source business object
		Pdf, // PDF business object
		Shortcut, // Shortcut business object
		NodeReference, // Node reference business object
		MemoLink, // Memo link business object
		Classification, // Classification business object
		Attribute, // Attribute business object
		AttributeValue, // Attribute value business object
		Transaction, // Transaction business object
		Dataset, // Dataset business object
		Source, // Source business object
		Query, // Query business object
		FrameworkMatrix, // Framework matrix business object
		NodeStatistics, // Node statistics business object
		SourceStatistics // Source statistics business object
	};

	public enum QueryScopeItemEvaluationType
	{
		All = 0,
		Sources,
		Nodes
	};

	public enum QWebResponse
	{
		Unknown = 0,
		InvalidProductVersion = 1,
		InvalidLicense = 2,
		InvalidDetails = 3,
		DeniedInvalidMatch = 4,
		DeniedBlocked = 5,
		DeniedRecentActivation = 6,
		DeniedExpiredLicense = 7,
		InvalidExtend = 8,
		DeniedExtended = 9,
		DeniedNonGenuineLicense = 10,
		/// <summary>
		/// The values fall in two explicit groups, 1 to 10 and 1000 to 1004. Adding to one group
		/// leaves the other unchanged.
		/// </summary>
		Success = 1000,
		InvalidProxyDetails = 1001,
		InvalidProxyCredentials = 1002,
		InvalidActivationKey = 1003,
		UnableToConnect = 1004
	};

	public enum ReachType
	{
		All = 0,
		Text,
		Media,
		Transcript,
		Image,
		Log,
		Dataset
	};

	public enum ReferenceType
	{
		/// <summary>
		/// Error is -1, so default(ReferenceType) is Text.
		/// </summary>
		Error = -1,
		Text = 0,
		Stream,
		Image,
		Entire,
		Rows
	};

	public enum ResultType
	{
		Node = 0,
		Matrix
	};

	public enum RoleType
	{
		Own = 0, // The item is the owned part of an association.
		Child, // The item is the child part of an association.
		Root, // The item has no parents.
		Shortcut, // The item is a shortcut.
		Relation, // The item is part of a relationship.
		/// <summary>
		/// The explicit 6 leaves 5 without a member and fixes the rest: AssignedAttributeValue is 7
		/// and Aggregate is 15. A cast of 5 still yields a RoleType, but it matches no name.
		/// </summary>
		AttributeValue = 6, // The item is an attribute value of an attribute
		AssignedAttributeValue, // The item is an attribute value assigned to an item
		Result, // The item is the result of an evaluation
		Link, // The item is a link (Node Reference)
		RelateFrom, // The item is the From item for a relationship.
		RelateTo, // The item is the To item for a relationship.
		None, // The item has no special role insofar as the query is concerned.
		Classification, // The item is an instance of a source/node classification.
		AssignedClassification, // The item is an instance of a source/node classification with an assignment.
		Aggregate // The item is an aggregate
	};

	public enum RowColumnLabelType
	{
		HierarchicalName = 0,
		ItemName,
		NickName
	};

	public enum SaveNewOption
	{
		/// <summary>
		/// Numbering starts at 20, so NodeHierarchy is 21, Matrix is 22 and Set is 23. None of
		/// these equal a SaveOption value, which runs 0 to 2.
		/// </summary>
		Node = 20,
		NodeHierarchy,
		Matrix,
		Set
	};

	public enum SaveOption
	{
		None = 0,
		New,
		Existing
	};

	public enum ScopeUserOption
	{
		None = 0,
		Created,
		Modified,
		CreatedOrModified
	};

	public enum SetLicenseKeyResponse
	{
		Ok = 0, // Everything went fine
		InvalidKey, // The key is not valid
		KeyHasBeenUsed, // The key has been used already
		Disabled, // The server is not currently allowing license operations
		Expired, // The key has expired
		MajorVersionMismatch, // The key is for a different major version
		InvalidLength, // The input license is not the right length
		InvalidLicenseType // The key cannot be applied to this product
	};

	public enum SourceContentType
	{
		ODT = 0,
		MP3,
		WMA,
		WAV,
		MPG,
		WMV,
		AVI,
		BMP,
		JPEG,
		GIF,
		TIFF,
		PDF,
		MOV,
		MP4,
		THREEGP,
		MTS,
		M2TS,
		M4A,
		/// <summary>
		/// None is last, at 18, so default(SourceContentType) is ODT.
		/// </summary>
		None
	};

	public enum SpreadType
	{
		None = 0,
		All,
		Words,
		Paragraphs,
		TextStyle,
		Duration,
		SurroundingCell,
		RowsOverlappingTimespan,
		NumberOfRows,
		Percentage,
		SurroundingRow,
		Characters
	};

	public enum StyleType
	{
		Text = 0,
		Model,
		FrameworkMatrix
	};

	public enum SubscriptionEventType
	{
		Pretzel = 0,
		Index
	};

	[Flags]
	public enum SubscriptionFlags
	{
		Create = 1, // Newly created content
		ModifyContent = 2, // Modified content
		ModifyProperties = 4, // Updated properties (including new transaction state)
		Destroy = 8, // Purged content
		RelatedDataChanged = 16, // Related data properties changed
		TransactionStateChanged = 32, // Transaction state changed
		AssignedDataChanged = 64 // Assigned data properties changed
	};

	public enum TransactionType
	{
		Insert = 0,
		Delete,
		Update
	};

	public enum UserAccessLevel
	{
		Public = 0,
		Reader,
		Contrib,
		Admin
	};

	public enum WordBreadth
	{
		/// <summary>
		/// There are no explicit values, so ExactMatchOnly is 0 and VeryBroad is 4.
		/// </summary>
		ExactMatchOnly,
		Stemming,
		StemmingAndSynonyms,
		Broad,
		VeryBroad
	};
}

namespace ZENMEREX.NVivo.Services
{
	public enum ArgumentValidationsErrorCodes
	{
		ARGUMENTVALIDATIONS_OK = 0,
		/// <summary>
		/// Validation codes start at 100 and the members after it take 101 to 107 implicitly, so
		/// inserting one in the middle renumbers every later member.
		/// </summary>
		ARGUMENTVALIDATIONS_ERROR_INTVALUE1_RANGE = 100,
		ARGUMENTVALIDATIONS_ERROR_STRINGVALUE1_LENGTH,
		ARGUMENTVALIDATIONS_ERROR_STRINGVALUE1_RESTRICTED_CHARACTERS,
		ARGUMENTVALIDATIONS_ERROR_STRINGVALUE2_LENGTH,
		ARGUMENTVALIDATIONS_ERROR_STRINGVALUE3_LENGTH,
		ARGUMENTVALIDATIONS_ERROR_STRINGARRAY_LENGTH,
		ARGUMENTVALIDATIONS_ERROR_INTRESTARRAY_RESTRICTED_TO,
		ARGUMENTVALIDATIONS_ERROR_UINTRESTARRAY_RESTRICTED_TO
	};

	public enum AssignClassificationErrorCodes
	{
		ASSIGNCLASSIFICATION_OK = 0, // Success
		ASSIGNCLASSIFICATION_ERROR_CLASSIFICATIONID_UUID = 100,
		/// <summary>
		/// Argument checks sit at 100 and up. The explicit 1 restarts the failure codes, so
		/// INVALID_CLASSIFICATION is 2 and INVALID_BUSINESSOBJECT is 3.
		/// </summary>
		ASSIGNCLASSIFICATION_ERROR_FAILED = 1,
		ASSIGNCLASSIFICATION_ERROR_INVALID_CLASSIFICATION,
		ASSIGNCLASSIFICATION_ERROR_INVALID_BUSINESSOBJECT
	};


	public enum AutoCodeDatasetsByColumnsErrorCodes
	{
		AUTOCODEDATASETSBYCOLUMNS_OK = 0, // Success
		AUTOCODEDATASETSBYCOLUMNS_ERROR_DATASETIDS_LENGTH = 100,
		/// <summary>
		/// The explicit 1 restarts counting after the argument check at 100, so this enum runs 1 to
		/// 10. Same-named members differ from AutoCodeDatasetsByRowErrorCodes:
		/// FILTER_SETTING_INVALID is 4 here and 5 there, and INVALID_BUSINESS_OBJECT is 10 here and
		/// 12 there.
		/// </summary>
		AUTOCODEDATASETSBYCOLUMNS_ERROR_FAILED = 1,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_DATASETS_NOT_SAME_STRUCTURE,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_NO_CODEABLE_COLUMN,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_FILTER_SETTING_INVALID,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_LOCATION_TYPE_INVALID,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_LOCATION_INVALID,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_NEW_LOCATION_NAME_EMPTY,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_NEW_LOCATION_NAME_TOO_LONG,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_NEW_LOCATION_NAME_HAS_INVALID_CHARACTERS,
		AUTOCODEDATASETSBYCOLUMNS_ERROR_INVALID_BUSINESS_OBJECT
	};


	public enum AutoCodeDatasetsByRowErrorCodes
	{
		AUTOCODEDATASETSBYROW_OK = 0, // Success
		AUTOCODEDATASETSBYROW_ERROR_DATASETIDS_LENGTH = 100,
		AUTOCODEDATASETSBYROW_ERROR_CLASSIFYINGCOLUMNDISPLAYNAMES_LENGTH,
		/// <summary>
		/// CLASSIFYINGCOLUMNDISPLAYNAMES_LENGTH follows 100 and takes 101. The explicit 1 then
		/// restarts the failure codes, which run from FAILED at 1 to INVALID_BUSINESS_OBJECT at 12.
		/// </summary>
		AUTOCODEDATASETSBYROW_ERROR_FAILED = 1,
		AUTOCODEDATASETSBYROW_ERROR_DATASETS_NOT_SAME_STRUCTURE,
		AUTOCODEDATASETSBYROW_ERROR_NO_CODEABLE_COLUMN,
		AUTOCODEDATASETSBYROW_ERROR_CLASSIFYING_COLUMN_INVALID,
		AUTOCODEDATASETSBYROW_ERROR_FILTER_SETTING_INVALID,
		AUTOCODEDATASETSBYROW_ERROR_GROUP_SETTING_INVALID,
		AUTOCODEDATASETSBYROW_ERROR_LOCATION_TYPE_INVALID,
		AUTOCODEDATASETSBYROW_ERROR_LOCATION_INVALID,
		AUTOCODEDATASETSBYROW_ERROR_NEW_LOCATION_NAME_EMPTY,
		AUTOCODEDATASETSBYROW_ERROR_NEW_LOCATION_NAME_TOO_LONG,
		AUTOCODEDATASETSBYROW_ERROR_NEW_LOCATION_NAME_HAS_INVALID_CHARACTERS,
		AUTOCODEDATASETSBYROW_ERROR_INVALID_BUSINESS_OBJECT
	};

	public enum CodeEntireOnExistingNodesErrorCodes
	{
		CODEENTIREONEXISTINGNODES_OK = 0, // Success
		CODEENTIREONEXISTINGNODES_ERROR_FAILED,
		CODEENTIREONEXISTINGNODES_ERROR_INVALID_BUSINESS_OBJECT,
		CODEENTIREONEXISTINGNODES_ERROR_EXCLUSIVELY_LOCKED
	};

	public enum CodeEntireOnNewNodeErrorCodes
	{
		CODEENTIREONNEWNODE_OK = 0, // Success
		CODEENTIREONNEWNODE_ERROR_FAILED,
		CODEENTIREONNEWNODE_ERROR_NAME_NOT_UNIQUE,
		CODEENTIREONNEWNODE_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CODEENTIREONNEWNODE_ERROR_FIELD_TOO_LONG,
		CODEENTIREONNEWNODE_ERROR_INVALID_CLASSIFICATION,
		CODEENTIREONNEWNODE_ERROR_INVALID_ATTRIBUTE_VALUES,
		CODEENTIREONNEWNODE_ERROR_CANNOT_CREATE_NODE = 5
	};

	public enum CodeOnExistingNodesErrorCodes
	{
		CODEONEXISTINGNODES_OK = 0, // Success
		/// <summary>
		/// RANGE_INVALID takes 1 here, which pushes FAILED to 2. In
		/// CodeEntireOnExistingNodesErrorCodes FAILED is 1, so one numeric mapping cannot serve
		/// both enums.
		/// </summary>
		CODEONEXISTINGNODES_ERROR_RANGE_INVALID,
		CODEONEXISTINGNODES_ERROR_FAILED,
		CODEONEXISTINGNODES_ERROR_INVALID_BUSINESS_OBJECT,
		CODEONEXISTINGNODES_ERROR_EXCLUSIVELY_LOCKED
	};

	public enum CodeOnNewNodeErrorCodes
	{
		CODEONNEWNODE_OK = 0, // Success
		CODEONNEWNODE_ERROR_FAILED,
		CODEONNEWNODE_ERROR_NAME_NOT_UNIQUE,
		CODEONNEWNODE_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CODEONNEWNODE_ERROR_FIELD_TOO_LONG,
		CODEONNEWNODE_ERROR_INVALID_CLASSIFICATION,
		CODEONNEWNODE_ERROR_INVALID_ATTRIBUTE_VALUES,
		CODEONNEWNODE_ERROR_CANNOT_CREATE_NODE,
		/// <summary>
		/// RANGE_INVALID is appended last and takes 8. OK through INVALID_ATTRIBUTE_VALUES (0 to 6)
		/// keep the same numbers as in CodeEntireOnNewNodeErrorCodes.
		/// </summary>
		CODEONNEWNODE_ERROR_RANGE_INVALID
	};

	public enum CopyIntoContainerErrorCodes
	{
		COPYINTOCONTAINER_OK = 0, // Success
		/// <summary>
		/// CONTAINERID_UUID is 100, and after FAILED restarts at 1, INVALID_BUSINESSOBJECT is 3.
		/// </summary>
		COPYINTOCONTAINER_ERROR_CONTAINERID_UUID = 100,
		COPYINTOCONTAINER_ERROR_FAILED = 1,
		COPYINTOCONTAINER_ERROR_INVALID_CONTAINER,
		COPYINTOCONTAINER_ERROR_INVALID_BUSINESSOBJECT
	};

	public enum CreateAttributeErrorCodes
	{
		CREATEATTRIBUTE_OK = 0, // Success
		CREATEATTRIBUTE_ERROR_FAILED,
		CREATEATTRIBUTE_ERROR_NAME_NOT_UNIQUE,
		CREATEATTRIBUTE_ERROR_NAME_HAS_INVALID_CHARACTERS,
		CREATEATTRIBUTE_ERROR_FIELD_TOO_LONG,
		CREATEATTRIBUTE_ERROR_INVALID_DATATYPE,
		CREATEATTRIBUTE_ERROR_ATTRIBUTEVALUE_FIELD_TOO_LONG,
		CREATEATTRIBUTE_ERROR_ATTRIBUTEVALUE_NOT_UNIQUE,
		CREATEATTRIBUTE_ERROR_ATTRIBUTEVALUE_INVALID,
		CREATEATTRIBUTE_ERROR_ATTRIBUTEVALUE_TOO_MANY_DEFAULT,
		CREATEATTRIBUTE_ERROR_INVALID_CLASSIFICATION,
		CREATEATTRIBUTE_ERROR_RESERVED_ID
	};

	public enum CreateAttributeValuesErrorCodes
	{
		CREATEATTRIBUTEVALUES_OK = 0, // Success
		/// <summary>
		/// ATTRIBUTEID_UUID is 100, and after FAILED at 1 the codes run up to INVALID_SYSTEMDEFINED
		/// at 9.
		/// </summary>
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEID_UUID = 100,
		CREATEATTRIBUTEVALUES_ERROR_FAILED = 1,
		CREATEATTRIBUTEVALUES_ERROR_INVALID_BUSINESS_OBJECT, // Invalid business object
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_FIELD_TOO_LONG,
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_NOT_UNIQUE,
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_INVALID,
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_TOO_MANY_DEFAULT,
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_INVALID_ACTION,
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_INVALID_ORDERID,
		CREATEATTRIBUTEVALUES_ERROR_ATTRIBUTEVALUE_INVALID_SYSTEMDEFINED
	};

	public enum CreateAudioErrorCodes
	{
		CREATEAUDIO_OK = 0, // Success
		CREATEAUDIO_ERROR_FAILED,
		CREATEAUDIO_ERROR_NAME_NOT_UNIQUE,
		CREATEAUDIO_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CREATEAUDIO_ERROR_NAME_TOO_LONG,
		CREATEAUDIO_ERROR_NAME_EMPTY,
		CREATEAUDIO_ERROR_DESCRIPTION_TOO_LONG,
		CREATEAUDIO_ERROR_INVALID_CLASSIFICATION,
		CREATEAUDIO_ERROR_INVALID_ATTRIBUTE_VALUES
	};

	public enum CreateClassificationErrorCodes
	{
		CREATECLASSIFICATION_OK = 0, // Success
		CREATECLASSIFICATION_ERROR_FAILED,
		CREATECLASSIFICATION_ERROR_NAME_NOT_UNIQUE,
		CREATECLASSIFICATION_ERROR_NAME_HAS_INVALID_CHARACTERS,
		CREATECLASSIFICATION_ERROR_FIELD_TOO_LONG,
		CREATECLASSIFICATION_ERROR_PARENT_FOLDER_INVALID,
		CREATECLASSIFICATION_ERROR_RESERVED_ID
	};

	public enum CreateDocumentErrorCodes
	{
		CREATEDOCUMENT_OK = 0, // Success
		CREATEDOCUMENT_ERROR_FAILED,
		/// <summary>
		/// RESERVED_GUID takes 2 here, so every later code is one higher than the same name in
		/// CreateAudioErrorCodes and CreateExternalErrorCodes. For example, NAME_EMPTY is 6 here
		/// and 5 there.
		/// </summary>
		CREATEDOCUMENT_ERROR_RESERVED_GUID,
		CREATEDOCUMENT_ERROR_NAME_NOT_UNIQUE,
		CREATEDOCUMENT_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CREATEDOCUMENT_ERROR_NAME_TOO_LONG,
		CREATEDOCUMENT_ERROR_NAME_EMPTY,
		CREATEDOCUMENT_ERROR_DESCRIPTION_TOO_LONG,
		CREATEDOCUMENT_ERROR_INVALID_CLASSIFICATION,
		CREATEDOCUMENT_ERROR_INVALID_ATTRIBUTE_VALUES
	};

	/// <summary>
	/// This struct holds only constants, so an instance carries no data. The keys are
	/// case-sensitive literals, and "guid" and "mimeType" are spelled the same in every
	/// *OptionalArguments struct.
	/// </summary>
	public struct CreateDocumentOptionalArguments
	{
		public const string GUID = "guid";
		public const string MIMETYPE = "mimeType";
	};

	public enum CreateExternalErrorCodes
	{
		CREATEEXTERNAL_OK = 0, // Success
		CREATEEXTERNAL_ERROR_FAILED,
		CREATEEXTERNAL_ERROR_NAME_NOT_UNIQUE,
		CREATEEXTERNAL_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CREATEEXTERNAL_ERROR_NAME_TOO_LONG,
		CREATEEXTERNAL_ERROR_NAME_EMPTY,
		CREATEEXTERNAL_ERROR_DESCRIPTION_TOO_LONG,
		CREATEEXTERNAL_ERROR_INVALID_CLASSIFICATION,
		CREATEEXTERNAL_ERROR_INVALID_ATTRIBUTE_VALUES
	};

	public struct CreateExternalOptionalArguments
	{
		public const string MIMETYPE = "mimeType";
	};

	public enum CreateFolderErrorCodes
	{
		CREATEFOLDER_OK = 0, // Success
		CREATEFOLDER_ERROR_FAILED,
		CREATEFOLDER_ERROR_RESERVED_GUID,
		CREATEFOLDER_ERROR_NAME_NOT_UNIQUE,
		CREATEFOLDER_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CREATEFOLDER_ERROR_NAME_TOO_LONG,
		CREATEFOLDER_ERROR_NAME_EMPTY,
		CREATEFOLDER_ERROR_DESCRIPTION_TOO_LONG
	};

	public struct CreateFolderOptionalArguments
	{
		public const string GUID = "guid";
	};

	public enum CreateFrameworkMatrixErrorCodes
	{
		CREATEFRAMEWORKMATRIX_OK = 0, // Success
		CREATEFRAMEWORKMATRIX_ERROR_FAILED,
		CREATEFRAMEWORKMATRIX_ERROR_NAME_EMPTY, // Framework matrix name is empty
		CREATEFRAMEWORKMATRIX_ERROR_NAME_TOO_LONG, // Framework matrix name is too long
		CREATEFRAMEWORKMATRIX_ERROR_NAME_INVALID_CHARACTERS, // Framework matrix name contains invalid characters
		CREATEFRAMEWORKMATRIX_ERROR_NAME_NOT_UNIQUE, // Framework matrix name is not unique
		CREATEFRAMEWORKMATRIX_ERROR_DESCRIPTION_TOO_LONG, // Framework matrix description is too long
		CREATEFRAMEWORKMATRIX_ERROR_PARENT_FOLDER_INVALID // The parent folder id is invalid
	};

	public enum CreateMemoErrorCodes
	{
		CREATEMEMO_OK = 0, // Success
		CREATEMEMO_ERROR_FAILED,
		CREATEMEMO_ERROR_RESERVED_GUID,
		CREATEMEMO_ERROR_NAME_NOT_UNIQUE,
		CREATEMEMO_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CREATEMEMO_ERROR_NAME_TOO_LONG,
		CREATEMEMO_ERROR_NAME_EMPTY,
		CREATEMEMO_ERROR_DESCRIPTION_TOO_LONG,
		CREATEMEMO_ERROR_INVALID_CLASSIFICATION,
		CREATEMEMO_ERROR_INVALID_ATTRIBUTE_VALUES
	};

	public struct CreateMemoOptionalArguments
	{
		public const string GUID = "guid";
		public const string MIMETYPE = "mimeType";
	};

	public enum CreateNodeErrorCodes
	{
		CREATENODE_OK = 0, // Success
		CREATENODE_ERROR_FAILED,
		CREATENODE_ERROR_NAME_NOT_UNIQUE,
		CREATENODE_ERROR_NAME_HAS_INVALIDCHARACTERS,
		CREATENODE_ERROR_NAME_TOO_LONG,
		CREATENODE_ERROR_DESCRIPTION_TOO_LONG,
		CREATENODE_ERROR_INVALID_CLASSIFICATION,
		CREATENODE_ERROR_INVALID_ATTRIBUTE_VALUES,
		/// <summary>
		/// NAME_EMPTY comes after the attribute check here and is 8, whereas in
		/// CreateDocumentErrorCodes it is 6. Match these codes by name, not by number.
		/// </summary>
		CREATENODE_ERROR_NAME_EMPTY,
		CREATENODE_ERROR_INVALID_FROM_ITEMS,
		CREATENODE_ERROR_INVALID_NODE_OWNER,
		CREATENODE_ERROR_RESERVED_GUID,
		CREATENODE_ERROR_EXCLUSIVELY_LOCKED
	};

	public struct CreateNodeOptionalArguments
	{
		public const string GUID = "guid";
	};

	public enum CreateNodesFromSourcesErrorCodes
	{
		CREATENODESFROMSOURCES_OK = 0, // Success
		/// <summary>
		/// LOCATIONID_UUID uses the 100 range for argument checks. FAILED restarts at 1, so
		/// INVALID_LOCATION is 4.
		/// </summary>
		CREATENODESFROMSOURCES_ERROR_LOCATIONID_UUID = 100,
		CREATENODESFROMSOURCES_ERROR_FAILED = 1,
		CREATENODESFROMSOURCES_ERROR_INVALID_CLASSIFICATION,
		CREATENODESFROMSOURCES_ERROR_INVALID_SOURCE_ITEMS,
		CREATENODESFROMSOURCES_ERROR_INVALID_LOCATION
	};
}
