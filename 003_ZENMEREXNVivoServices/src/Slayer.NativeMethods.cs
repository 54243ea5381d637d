/*
 * Declares the managed entry points that the Slayer class uses to call into slayer.dll, followed
 * by a set of public folder identifier constants and the instance fields. Most imports end in
 * _Async and share one shape. Each takes a project pointer first and three callback delegates plus
 * a userData pointer last, then returns a ulong as soon as the native call returns, so any further
 * result has to come back through those delegates or pointers. With no CharSet given, strings use
 * the default Ansi marshaling, bools cross as four-byte values and IntPtr arguments pass through
 * unchanged. Nine imports are internal and every other one is private, so only Slayer's own
 * partial parts can reach the private ones.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	public partial class Slayer : IDisposable, ISlayerProject, IClassificationService, IContainerService, IFolderService, IFrameworkMatrixService, ILoggingService, INodeService, IPretzelService, IProjectService, IQueryService, IShortcutService, ISourceService, ISubscriptionService, ITestService, ITransactionService, IUndoService, IPermissionsService, IServiceEvents
	{
		/// <summary>
		/// The three delegates become native function pointers only for the span of this call, and
		/// the marshaler does not keep them alive afterwards. The caller must hold references to
		/// them for as long as the native side may still invoke them, or the garbage collector can
		/// reclaim them. classificationInfo is an IntPtr, so the caller builds and frees that block
		/// itself.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateClassification_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateClassification_Async(IntPtr pid, string newClassificationId, IntPtr classificationInfo, bool absoluteName, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The four adjacent bools all share one type and cross as four-byte BOOL values, true as 1
		/// and false as 0. Their order must match the native declaration exactly, because swapping
		/// two of them here would still compile and would silently swap their meaning.
		/// sourceClassificationIds is a raw pointer to a caller-built list, while the destination
		/// is a single copied string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvMergeClassifications_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvMergeClassifications_Async(IntPtr pid, IntPtr sourceClassificationIds, string destinationClassificationId, bool appendAttributes, bool appendAttributeValues, bool reassignClassifications, bool deleteSourceClassifications, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Only classificationId gets automatic conversion; the properties block behind
		/// classificationProperties is passed as a bare address and must stay valid at least until
		/// this call returns.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateClassificationProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateClassificationProperties_Async(IntPtr pid, string classificationId, IntPtr classificationProperties, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes nothing but the id string besides the common callback tail, so the properties can
		/// reach managed code only through the callbacks or userData, never through the ulong
		/// return.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetClassificationProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetClassificationProperties_Async(IntPtr pid, string classificationId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument layout as nvCreateClassification_Async, with the new id as a copied string
		/// and the attribute description as an unmanaged block that the caller owns.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateAttribute_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateAttribute_Async(IntPtr pid, string newAttributeId, IntPtr attributeInfo, bool absoluteName, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Two string arguments are marshaled here, attributeId and replacementAttributeValue. A
		/// null C# string crosses as a null pointer, not as an empty string.
		/// updateAssignedDefaultValue follows them as a four-byte BOOL.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateAttributeProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateAttributeProperties_Async(IntPtr pid, string attributeId, IntPtr attributeProperties, string replacementAttributeValue, bool updateAssignedDefaultValue, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// attributeValues is only an address, and no length parameter accompanies it, so any
		/// element count must be encoded in the pointed-to data itself.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateAttributeValues_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateAttributeValues_Async(IntPtr pid, string attributeId, IntPtr attributeValues, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Argument layout mirrors nvGetClassificationProperties_Async, with an attribute id in
		/// place of a classification id.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetAttributeProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetAttributeProperties_Async(IntPtr pid, string attributeId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// classificationId is copied as a string, while itemIds is a caller-built list passed by
		/// address. The two kinds of id therefore need different preparation before the call.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvAssignClassification_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvAssignClassification_Async(IntPtr pid, string classificationId, IntPtr itemIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Targets one item by string id and carries a list of value ids by pointer.
		/// resetUnspecified is the only bool and crosses as a four-byte BOOL.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetAssignedAttributeValues_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetAssignedAttributeValues_Async(IntPtr pid, string itemId, IntPtr attributeValueIds, bool resetUnspecified, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Unlike nvAssignClassification_Async, this takes no classification id, only the pointer
		/// to the item id list.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUnassignClassification_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUnassignClassification_Async(IntPtr pid, IntPtr itemIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The native side receives attributeIds as a single pointer, so the order of ids inside
		/// that caller-built list is the only ordering information passed.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvReorderAttributesForClassification_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvReorderAttributesForClassification_Async(IntPtr pid, string classificationId, IntPtr attributeIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes a single attribute value id; any yes-or-no answer has to come back through the
		/// callbacks, since the return type is the ulong shared by all _Async imports.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvIsAttributeValueInUse_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvIsAttributeValueInUse_Async(IntPtr pid, string attributeValueId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both the classification id list and the options arrive as bare pointers, so the
		/// marshaler performs no conversion on either and the caller manages both buffers.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvExportClassificationMatrix_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvExportClassificationMatrix_Async(IntPtr pid, IntPtr classificationIds, IntPtr options, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Only the classification id string is passed; the layout it names is not part of the
		/// arguments.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetClassificationLayout_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetClassificationLayout_Async(IntPtr pid, string classificationId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Pairs with nvGetClassificationLayout_Async by id type. The layout is supplied as an
		/// unmanaged block that must stay valid for the duration of the call.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateClassificationLayout_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateClassificationLayout_Async(IntPtr pid, string classificationId, IntPtr classificationLayout, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// importFileType crosses as a plain 32-bit int, so the managed and native sides must agree
		/// on its numbering; no enum type enforces valid values here.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportClassificationMatrix_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportClassificationMatrix_Async(IntPtr pid, string classificationMatrixUrl, int importFileType, IntPtr importOptions, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// containerId is a copied string and businessObjectIds is a caller-owned list pointer;
		/// this argument set is identical to nvCopyIntoContainer_Async below.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvMoveIntoContainer_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvMoveIntoContainer_Async(IntPtr pid, string containerId, IntPtr businessObjectIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same signature as nvMoveIntoContainer_Async. Mixing up the two imports compiles cleanly,
		/// so the entry point name is the only difference.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCopyIntoContainer_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCopyIntoContainer_Async(IntPtr pid, string containerId, IntPtr businessObjectIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes no arguments beyond the project pointer and the callback tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetAllFolders_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetAllFolders_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// folderContentsType is an untyped int that follows folderId; this pair recurs in the
		/// node, shortcut and classification variants below.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetFolderContents_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetFolderContents_Async(IntPtr pid, string folderId, int folderContentsType, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same three leading arguments as nvGetFolderContents_Async; only the entry point differs.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetNodeFolderContents_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetNodeFolderContents_Async(IntPtr pid, string folderId, int folderContentsType, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no folderId or folderContentsType, unlike its sibling folder-content imports, so it
		/// needs no id at all.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetMemoLinkFolderContents_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetMemoLinkFolderContents_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Shares the folderId and folderContentsType pair with the other folder-content imports.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetShortcutFolderContents_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetShortcutFolderContents_Async(IntPtr pid, string folderId, int folderContentsType, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same layout again; the four string-plus-int folder-content imports differ only by their
		/// exported names.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetClassificationFolderContents_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetClassificationFolderContents_Async(IntPtr pid, string folderId, int folderContentsType, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Two string ids are marshaled in order, parent first and name second. Because both are
		/// strings, passing them swapped would still compile.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvIsFolderNameValid_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvIsFolderNameValid_Async(IntPtr pid, string parentFolderId, string folderName, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// generalProperties and optionalArguments are both IntPtr, with absoluteName between them
		/// as a four-byte BOOL. Either pointer can be IntPtr.Zero only if the native side allows
		/// it.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateFolder_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateFolder_Async(IntPtr pid, IntPtr generalProperties, bool absoluteName, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// A single folder id string is the whole request beyond the callback tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetFolderProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetFolderProperties_Async(IntPtr pid, string folderId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Three strings follow the project pointer, in the order id, name, description. null for
		/// any of them crosses as a null pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateFolderNameAndDescription_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateFolderNameAndDescription_Async(IntPtr pid, string folderId, string name, string description, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// A narrower form of nvUpdateFolderNameAndDescription_Async that carries no description
		/// argument.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvRenameFolder_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvRenameFolder_Async(IntPtr pid, string folderId, string name, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Deletes by a list pointer rather than by a single id, so even one folder has to be
		/// wrapped in a caller-built list.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvDeleteFolders_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvDeleteFolders_Async(IntPtr pid, IntPtr folderIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both the general properties and the layout are unmanaged blocks. absoluteName is the
		/// only converted value among the three.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateFrameworkMatrix_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateFrameworkMatrix_Async(IntPtr pid, IntPtr generalProperties, IntPtr layout, bool absoluteName, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Reads by framework matrix id, and is the counterpart by argument type of
		/// nvUpdateFrameworkMatrixLayout_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetFrameworkMatrixLayout_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetFrameworkMatrixLayout_Async(IntPtr pid, string frameworkMatrixId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The layout block is passed by address after the id string, and the caller frees it once
		/// the call returns or later if the native side requires.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateFrameworkMatrixLayout_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateFrameworkMatrixLayout_Async(IntPtr pid, string frameworkMatrixId, IntPtr frameworkMatrixLayout, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes no arguments beyond the common pair of pointer and callbacks, and is paired with
		/// nvDisableConsoleLogging_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvEnableConsoleLogging_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvEnableConsoleLogging_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Identical in shape to nvEnableConsoleLogging_Async; the two are told apart only by entry
		/// point name.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvDisableConsoleLogging_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvDisableConsoleLogging_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// logLevel is a raw int, as is the logLevel argument of ProjectCommands_OpenProject, so
		/// both must use the same native numbering.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetLogLevel_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetLogLevel_Async(IntPtr pid, int logLevel, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// logFile is marshaled as an Ansi string, so characters outside the active code page may
		/// not survive the conversion on Windows.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetLogFile_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetLogFile_Async(IntPtr pid, string logFile, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Four IntPtr blocks surround one bool: nodeInfo, then absoluteName, then
		/// nodeClassification, fromItemIds and optionalArguments. The order of the pointer
		/// arguments is unchecked because they all share a type.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateNode_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateNode_Async(IntPtr pid, IntPtr nodeInfo, bool absoluteName, IntPtr nodeClassification, IntPtr fromItemIds, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// sourceIds is a list pointer, while classificationId and locationId are copied strings in
		/// that order.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateNodesFromSources_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateNodesFromSources_Async(IntPtr pid, IntPtr sourceIds, string classificationId, string locationId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Single-node read; nvGetMultipleNodeProperties_Async below takes a list instead.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetNodeProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetNodeProperties_Async(IntPtr pid, string nodeId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// List form of nvGetNodeProperties_Async, with the ids packed by the caller into unmanaged
		/// memory.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetMultipleNodeProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetMultipleNodeProperties_Async(IntPtr pid, IntPtr nodeIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// references is an opaque pointer; its layout is defined only by the native side.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFetchNodeReferencesContent_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFetchNodeReferencesContent_Async(IntPtr pid, IntPtr references, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument shape as nvFetchNodeReferencesContent_Async, with a different entry point.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFetchNodeReferencesPlainTextContent_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFetchNodeReferencesPlainTextContent_Async(IntPtr pid, IntPtr references, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// nodeProperties is passed by address after the node id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateNodeProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateNodeProperties_Async(IntPtr pid, string nodeId, IntPtr nodeProperties, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The id parameter is spelled nodeID here, which has no effect on marshaling because only
		/// argument position matters to the native call.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetNodeSummaryItems_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetNodeSummaryItems_Async(IntPtr pid, string nodeID, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both nodeIds and sourceRanges are IntPtr lists, and passing them in reverse would
		/// compile.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCodeOnExistingNodes_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCodeOnExistingNodes_Async(IntPtr pid, IntPtr nodeIds, IntPtr sourceRanges, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The order here is nodeInfo, sourceRanges, absoluteName, nodeClassification. The bool
		/// sits before the classification pointer, unlike nvCodeEntireOnNewNode_Async, where it
		/// comes after.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCodeOnNewNode_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCodeOnNewNode_Async(IntPtr pid, IntPtr nodeInfo, IntPtr sourceRanges, bool absoluteName, IntPtr nodeClassification, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same two list pointers as nvCodeOnExistingNodes_Async, in the same order.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUncode_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUncode_Async(IntPtr pid, IntPtr nodeIds, IntPtr sourceRanges, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Uses sourceIds where nvCodeOnExistingNodes_Async uses sourceRanges; both are bare
		/// pointers, so nothing here tells them apart.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCodeEntireOnExistingNodes_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCodeEntireOnExistingNodes_Async(IntPtr pid, IntPtr nodeIds, IntPtr sourceIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// absoluteName comes last before the callbacks, after nodeClassification. This ordering
		/// differs from nvCodeOnNewNode_Async and must match the native export exactly.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCodeEntireOnNewNode_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCodeEntireOnNewNode_Async(IntPtr pid, IntPtr nodeInfo, IntPtr sourceIds, IntPtr nodeClassification, bool absoluteName, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Mirrors nvCodeEntireOnExistingNodes_Async in argument order, with nodeIds first and
		/// sourceIds second.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUncodeEntire_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUncodeEntire_Async(IntPtr pid, IntPtr nodeIds, IntPtr sourceIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// contextType and spreadCount are adjacent ints, so a swap here would go undetected at
		/// compile time.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSpreadCoding_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSpreadCoding_Async(IntPtr pid, string nodeId, IntPtr nodeReferenceIds, int contextType, int spreadCount, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Four pointer blocks precede isAggregateCoding: dataset ids, column display names, column
		/// filters and location.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvAutoCodeDatasetsByColumns_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvAutoCodeDatasetsByColumns_Async(IntPtr pid, IntPtr datasetIds, IntPtr columnDisplayNames, IntPtr columnFilters, IntPtr location, bool isAggregateCoding, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Six pointer blocks come before the single bool; classifyingColumnGroupOptions sits
		/// between columnFilters and location.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvAutoCodeDatasetsByRow_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvAutoCodeDatasetsByRow_Async(IntPtr pid, IntPtr datasetIds, IntPtr codeableColumnDisplayNames, IntPtr classifyingColumnDisplayNames, IntPtr columnFilters, IntPtr classifyingColumnGroupOptions, IntPtr location, bool isAggregateCoding, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// includeTempNodes follows the nodeIds list pointer and crosses as a four-byte BOOL.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFindNodesCodingSource_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFindNodesCodingSource_Async(IntPtr pid, string sourceId, IntPtr nodeIds, bool includeTempNodes, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only a sourceRanges pointer, with no node id list as a filter, unlike
		/// nvFindNodesCodingSource_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFindNodesCodingSourceRanges_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFindNodesCodingSourceRanges_Async(IntPtr pid, IntPtr sourceRanges, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// List-of-sources form; the ids are packed by the caller.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFindNodesCodingSources_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFindNodesCodingSources_Async(IntPtr pid, IntPtr sourceIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both arguments are strings, name first and parent folder id second.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFindNodeIdByName_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFindNodeIdByName_Async(IntPtr pid, string nodeName, string parentFolderId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// One source id string plus a node id list pointer; the answer can only come back through
		/// the callbacks.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvHasCodeEntire_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvHasCodeEntire_Async(IntPtr pid, string sourceId, IntPtr nodeIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes a single node id string beyond the common arguments.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetNodeRelatedCounts_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetNodeRelatedCounts_Async(IntPtr pid, string nodeId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// flags is a raw int, and deleteMergedNodes crosses as a four-byte BOOL after it; the
		/// destination is a copied string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvMergeNodes_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvMergeNodes_Async(IntPtr pid, IntPtr nodeIds, string destinationNodeId, int flags, bool deleteMergedNodes, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no inputs beyond the project pointer and callbacks.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetUserRoleLevel_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetUserRoleLevel_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// userName and userInitials are adjacent strings, so their order must match the native
		/// signature.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetUserProfile_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetUserProfile_Async(IntPtr pid, string userName, string userInitials, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Argument-free apart from the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetPasswordSpecifications_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetPasswordSpecifications_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The password is marshaled as an Ansi copy for the call, while the managed string itself
		/// remains in managed memory.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvChangeAccessLevel_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvChangeAccessLevel_Async(IntPtr pid, string password, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// password and hint are adjacent strings in that order, and nvSetWritePassword_Async has
		/// the identical shape.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetReadPassword_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetReadPassword_Async(IntPtr pid, string password, string hint, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same signature as nvSetReadPassword_Async, so the two are told apart only by entry point
		/// name.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetWritePassword_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetWritePassword_Async(IntPtr pid, string password, string hint, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the hint, with no password argument.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetReadPasswordHint_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetReadPasswordHint_Async(IntPtr pid, string hint, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvSetReadPasswordHint_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetWritePasswordHint_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetWritePasswordHint_Async(IntPtr pid, string hint, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// No inputs beyond the common tail; nvChangeAccessLevel_Async is the form that carries a
		/// password.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvDropAccessLevel_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvDropAccessLevel_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The hint can come back only through the callbacks, since the return is the ulong.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetWritePasswordHint_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetWritePasswordHint_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvGetWritePasswordHint_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetReadPasswordHint_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetReadPasswordHint_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes a single password string; its counterpart nvMatchesReadPassword_Async has the same
		/// signature.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvMatchesWritePassword_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvMatchesWritePassword_Async(IntPtr pid, string password, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Differs from nvMatchesWritePassword_Async only by name.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvMatchesReadPassword_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvMatchesReadPassword_Async(IntPtr pid, string password, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// type is a raw int and keys a bare pointer, followed by the predicate string. This
		/// leading triple is shared by all five predicate query imports.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvPredicateQuery_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvPredicateQuery_Async(IntPtr pid, int type, IntPtr keys, string predicate, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same arguments as nvPredicateQuery_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvPredicateQuerySolo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvPredicateQuerySolo_Async(IntPtr pid, int type, IntPtr keys, string predicate, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Adds start and count as 32-bit ints after the predicate; for example start 20 and count
		/// 10 would name a window of ten entries beginning at index 20, if the native side counts
		/// from zero.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvPredicateQueryRange_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvPredicateQueryRange_Async(IntPtr pid, int type, IntPtr keys, string predicate, int start, int count, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Adds a sortBy pointer after the predicate instead of a range.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvPredicateQuerySorted_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvPredicateQuerySorted_Async(IntPtr pid, int type, IntPtr keys, string predicate, IntPtr sortBy, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Combines both extensions: start and count come first, then sortBy, matching the order of
		/// the two simpler variants.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvPredicateQueryRangeSorted_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvPredicateQueryRangeSorted_Async(IntPtr pid, int type, IntPtr keys, string predicate, int start, int count, IntPtr sortBy, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// count is a signed 32-bit int, so a negative value can be passed without any managed-side
		/// check.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetGuids_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetGuids_Async(IntPtr pid, int count, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetResourceURL_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetResourceURL_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument-free shape as nvGetResourceURL_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetProjectIdentifier_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetProjectIdentifier_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument-free shape again.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetProjectTitle_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetProjectTitle_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The read counterpart by name of nvSetProjectProperties_Async, and it takes no block.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetProjectProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetProjectProperties_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// projectProperties is a caller-owned unmanaged block passed by address.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetProjectProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetProjectProperties_Async(IntPtr pid, IntPtr projectProperties, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// id and mimeType are strings in that order; optionalArguments is a bare pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvExport_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvExport_Async(IntPtr pid, string id, string mimeType, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetSupportedExportFormatsForSource_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetSupportedExportFormatsForSource_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// businessObjectIds is a list pointer, and deleteLinkedMemo crosses as a four-byte BOOL
		/// after it.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvDelete_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvDelete_Async(IntPtr pid, IntPtr businessObjectIds, bool deleteLinkedMemo, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Argument-free beyond the common tail, and shaped like the two size queries that follow.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetMaxProjectSize_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetMaxProjectSize_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvGetMaxProjectSize_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetMaxItemSize_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetMaxItemSize_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape again; the size values can arrive only through the callbacks.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetCurrentProjectSize_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetCurrentProjectSize_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The stop-word list comes before the language int, which is the reverse of where language
		/// sits in nvGetStopWordsForIndexLanguage_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetStopWordsForIndexLanguage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetStopWordsForIndexLanguage_Async(IntPtr pid, IntPtr stopWords, int language, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the language int.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvResetStopWordsForIndexLanguage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvResetStopWordsForIndexLanguage_Async(IntPtr pid, int language, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// language is a raw int that must use the same numbering as in nvSetIndexLanguage_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetStopWordsForIndexLanguage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetStopWordsForIndexLanguage_Async(IntPtr pid, int language, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvGetStopWordsForIndexLanguage_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetDefaultStopWordsForIndexLanguage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetDefaultStopWordsForIndexLanguage_Async(IntPtr pid, int language, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// No inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetIndexLanguage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetIndexLanguage_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// language is passed as a plain int with no managed validation.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSetIndexLanguage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSetIndexLanguage_Async(IntPtr pid, int language, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the object id as a string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetAbsolutePathToObject_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetAbsolutePathToObject_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Here id is an IntPtr rather than a string, unlike most single-id imports, so the caller
		/// must prepare it in unmanaged memory.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateGeneralProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateGeneralProperties_Async(IntPtr pid, IntPtr id, bool absoluteName, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument layout as nvCreateClassification_Async, with a query id and a query info
		/// block.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateQuery_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateQuery_Async(IntPtr pid, string newQueryId, IntPtr queryInfo, bool absoluteName, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the query id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetQueryExtendedProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetQueryExtendedProperties_Async(IntPtr pid, string queryId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvGetQueryExtendedProperties_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetQuerySaveSettings_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetQuerySaveSettings_Async(IntPtr pid, string queryId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The extended properties block is passed by address after the id.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateQueryExtendedProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateQueryExtendedProperties_Async(IntPtr pid, string queryId, IntPtr queryExtendedProperties, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Runs by stored id, whereas nvRunAdHocQuery_Async takes a block instead.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvRunQuery_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvRunQuery_Async(IntPtr pid, string queryId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The ad hoc query is a caller-built unmanaged block, and no id string is involved.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvRunAdHocQuery_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvRunAdHocQuery_Async(IntPtr pid, IntPtr adhocQuery, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// queryId and resultNodeId are adjacent strings, followed by the saveSettings pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvStoreExistingQueryResult_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvStoreExistingQueryResult_Async(IntPtr pid, string queryId, string resultNodeId, IntPtr saveSettings, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Like nvStoreExistingQueryResult_Async, but the first argument is an adhocQuery pointer
		/// instead of an id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvStoreAdHocQueryResult_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvStoreAdHocQueryResult_Async(IntPtr pid, IntPtr adhocQuery, string resultNodeId, IntPtr saveSettings, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The list pointer comes first and the destination folder id string second.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateShortcuts_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateShortcuts_Async(IntPtr pid, IntPtr businessObjectIds, string folderId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// generalProperties, data, classification and optionalArguments are all IntPtr, with
		/// absoluteName between data and classification.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateDocument_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateDocument_Async(IntPtr pid, IntPtr generalProperties, IntPtr data, bool absoluteName, IntPtr classification, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same as nvCreateDocument_Async but without optionalArguments.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateVideo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateVideo_Async(IntPtr pid, IntPtr generalProperties, IntPtr data, bool absoluteName, IntPtr classification, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same signature as nvCreateVideo_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateAudio_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateAudio_Async(IntPtr pid, IntPtr generalProperties, IntPtr data, bool absoluteName, IntPtr classification, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same signature as nvCreateDocument_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateMemo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateMemo_Async(IntPtr pid, IntPtr generalProperties, IntPtr data, bool absoluteName, IntPtr classification, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Begins with externalProperties where the other create imports begin with
		/// generalProperties; otherwise it matches nvCreateDocument_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCreateExternal_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvCreateExternal_Async(IntPtr pid, IntPtr externalProperties, IntPtr data, bool absoluteName, IntPtr classification, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportFileRequest_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportFileRequest_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// url is a string, while id is an IntPtr; the three reference lists for updated, inserted
		/// and deleted entries are separate pointers in that order.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateDocument_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateDocument_Async(IntPtr pid, string url, IntPtr id, IntPtr properties, IntPtr referencesUpdated, IntPtr referencesInserted, IntPtr referencesDeleted, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// checksum is a signed 64-bit long and owner is a pointer; password is copied as an Ansi
		/// string and may be null.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportPDF_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportPDF_Async(IntPtr pid, string url, string name, IntPtr owner, long checksum, string password, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Similar to nvImportPDF_Async up to owner, then properties and optionalArguments as
		/// pointers.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportDocument_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportDocument_Async(IntPtr pid, string url, string name, IntPtr owner, IntPtr properties, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Carries type, duration and currentTime as 32-bit ints, size as an unsigned 64-bit ulong
		/// and checksum as a signed 64-bit long. The last three strings are compoundRegion,
		/// hiddenTranscriptProperties and waveformUrl, in that order.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportStream_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportStream_Async(IntPtr pid, string url, string name, IntPtr owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument list as nvImportStream_Async, except that the first string is sourcePath
		/// instead of url.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportStreamAsExternalLink_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportStreamAsExternalLink_Async(IntPtr pid, string sourcePath, string name, IntPtr owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// dataSourceType is a raw int, and columnList is a caller-owned pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvImportDataset_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvImportDataset_Async(IntPtr pid, string url, string name, IntPtr owner, int dataSourceType, IntPtr columnList, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the id string, as do the next three extended-property reads.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetPDFExtendedProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetPDFExtendedProperties_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvGetPDFExtendedProperties_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetDocumentExtendedProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetDocumentExtendedProperties_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape again.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetStreamExtendedProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetStreamExtendedProperties_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape again.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetDatasetExtendedProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetDatasetExtendedProperties_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// rowsPerPage and pageNumber are adjacent ints. For example, 50 rows per page with page 3
		/// would cover rows 100 to 149 if pages count from zero, or rows 150 to 199 if they count
		/// from one; the numbering is decided on the native side. The three trailing pointers are
		/// visible column indexes, sorts and filters.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetDatasetPage_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetDatasetPage_Async(IntPtr pid, string id, int rowsPerPage, int pageNumber, IntPtr visibleColumnIndexes, IntPtr columnSorts, IntPtr columnFilters, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The column setting block and optionalArguments are both pointers after the id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateDatasetColumnSettings_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateDatasetColumnSettings_Async(IntPtr pid, string id, IntPtr datasetColumnSetting, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFetchData_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFetchData_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvFetchData_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFetchWaveformData_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFetchWaveformData_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes a url string rather than an id, unlike the two fetch imports above it.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFinishedFetchingData_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFinishedFetchingData_Async(IntPtr pid, string url, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// optionalArguments follows the id as a bare pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvEnterEditMode_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvEnterEditMode_Async(IntPtr pid, string id, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the id, without the optional block that nvEnterEditMode_Async has.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvLeaveEditMode_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvLeaveEditMode_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// The parameter is named guid, but it is marshaled as an Ansi string, not as a Guid
		/// struct.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetSource_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetSource_Async(IntPtr pid, string guid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Single-id read; nvGetMultipleSourceProperties_Async is the list form.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetSourceProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetSourceProperties_Async(IntPtr pid, string documentId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// documentIds is a caller-built list.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetMultipleSourceProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetMultipleSourceProperties_Async(IntPtr pid, IntPtr documentIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both id and optionalArguments are IntPtr, so nothing here distinguishes them at compile
		/// time.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateStreamSourceProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateStreamSourceProperties_Async(IntPtr pid, IntPtr id, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// embedded crosses as a four-byte BOOL, and filePath is copied as an Ansi string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvLinkOrEmbedStreamSource_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvLinkOrEmbedStreamSource_Async(IntPtr pid, IntPtr id, bool embedded, string filePath, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes a string id, whereas nvUpdateExternalProperties_Async below takes its id as an
		/// IntPtr.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetExternalProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetExternalProperties_Async(IntPtr pid, string id, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both the id and the properties are bare pointers.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUpdateExternalProperties_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUpdateExternalProperties_Async(IntPtr pid, IntPtr id, IntPtr externalProperties, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Both ids are IntPtr, in the order business object then memo.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvLinkMemo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvLinkMemo_Async(IntPtr pid, IntPtr businessObjectId, IntPtr memoId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only the business object id pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUnlinkMemo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUnlinkMemo_Async(IntPtr pid, IntPtr businessObjectId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Here the business object id is a string, unlike in nvLinkMemo_Async, where it is a
		/// pointer.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFindLinkedMemo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFindLinkedMemo_Async(IntPtr pid, string businessObjectId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes the memo id as a string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvFindLinkedBusinessObject_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvFindLinkedBusinessObject_Async(IntPtr pid, string memoId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvStartDocumentConversion_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvStartDocumentConversion_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// sourceURL and mimeType are adjacent strings, followed by optionalArguments.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvPerformDocumentConversion_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvPerformDocumentConversion_Async(IntPtr pid, string sourceURL, string mimeType, IntPtr optionalArguments, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Three adjacent strings are passed in the order source, document, plaintext, so their
		/// positions must match the native export.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvEndDocumentConversion_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvEndDocumentConversion_Async(IntPtr pid, string source_url, string document_url, string plaintext_url, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// stripWhitespace follows the id as a four-byte BOOL.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetPlainText_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetPlainText_Async(IntPtr pid, string id, bool stripWhitespace, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// flags is a raw int following the object id string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSubscribeToObject_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSubscribeToObject_Async(IntPtr pid, string objectGuid, int flags, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// objectTypeID and flags are both ints, so swapping them would still compile.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSubscribeToObjectType_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSubscribeToObjectType_Async(IntPtr pid, int objectTypeID, int flags, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// objectGuids is a list pointer, not a string; flags follows as an int.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSubscribeToObjects_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSubscribeToObjects_Async(IntPtr pid, IntPtr objectGuids, int flags, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// objectTypeIDs is a caller-built list; flags follows as an int.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSubscribeToObjectTypes_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSubscribeToObjectTypes_Async(IntPtr pid, IntPtr objectTypeIDs, int flags, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes only an eventType int.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSubscribeToEventType_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSubscribeToEventType_Async(IntPtr pid, int eventType, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// subscriptionID is a ulong, the same type every _Async import returns.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUnsubscribe_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUnsubscribe_Async(IntPtr pid, ulong subscriptionID, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// List form of nvUnsubscribe_Async, with the ids packed by the caller.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUnsubscribeFromSubscriptions_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUnsubscribeFromSubscriptions_Async(IntPtr pid, IntPtr subscriptionIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// value is an opaque pointer with no other arguments.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvTestGeneric_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvTestGeneric_Async(IntPtr pid, IntPtr value, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);
		
		/// <summary>
		/// dictionary is passed by address only.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvTestDictionary_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvTestDictionary_Async(IntPtr pid, IntPtr dictionary, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);
		
		/// <summary>
		/// No inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvLongRunningCall_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvLongRunningCall_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);
		
		/// <summary>
		/// delaySeconds is a signed int, so it is passed without a range check here.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvLongRunningWriteCall_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvLongRunningWriteCall_Async(IntPtr pid, int delaySeconds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);
		
		[DllImport("slayer.dll", EntryPoint = "nvUnimplementedCall_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUnimplementedCall_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Int32 and UInt32 are the same types as int and uint. There are three adjacent strings
		/// plus a stringArray pointer, then intrestarray and uintrestarray as a signed and an
		/// unsigned 32-bit value.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvArgumentValidations_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvArgumentValidations_Async(IntPtr pid, Int32 intValue1, string stringValue1, string stringValue2, string stringValue3, IntPtr stringArray, Int32 intrestarray, UInt32 uintrestarray, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvGetCurrentStructureAsDotFile_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvGetCurrentStructureAsDotFile_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Takes a transaction id as a string, whereas nvUndo_Async below takes a ulong revisionId.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUndoOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUndoOld_Async(IntPtr pid, string transactionId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// transactionIds is a caller-built list.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUndoGroupOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUndoGroupOld_Async(IntPtr pid, IntPtr transactionIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvUndoOld_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvRedoOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvRedoOld_Async(IntPtr pid, string transactionId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same shape as nvUndoGroupOld_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvRedoGroupOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvRedoGroupOld_Async(IntPtr pid, IntPtr transactionIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same argument-free shape as nvSave_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSaveOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSaveOld_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Has no inputs beyond the common tail.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvRevertToLastSavePointOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvRevertToLastSavePointOld_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Any pending state can come back only through the callbacks.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvAreTransactionsPendingOld_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvAreTransactionsPendingOld_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Same signature as nvSaveOld_Async; only the entry point name differs.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvSave_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvSave_Async(IntPtr pid, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// revisionId is an unsigned 64-bit value, not a string.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUndo_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUndo_Async(IntPtr pid, ulong revisionId, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// List form of nvUndo_Async.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvUndoGroup_Async", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern ulong nvUndoGroup_Async(IntPtr pid, IntPtr revisionIds, InternalStartCallback startCallback, InternalUpdateCallback progressCallback, InternalCompletionCallback completionCallback, IntPtr userData);

		/// <summary>
		/// Synchronous and private. It returns an int directly, with no callbacks, and takes the
		/// same IntPtr type that ProjectCommands_OpenProject returns.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "ProjectCommands_CloseProject", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern int ProjectCommands_CloseProject(IntPtr projectid);

		/// <summary>
		/// Synchronous and internal, so other types in the assembly may call it. The Guid
		/// stackIdentifier crosses as a 16-byte struct by value, and errorCode is an out int the
		/// native side writes. subscriptionCallback becomes a function pointer, so the caller must
		/// keep that delegate referenced for as long as native code may call it.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "ProjectCommands_OpenProject", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr ProjectCommands_OpenProject(string fileName, bool convertSchema, int logLevel, SubscriptionCallback subscriptionCallback, Guid stackIdentifier, out int errorCode);

		/// <summary>
		/// Takes a file path rather than a project pointer and returns an int, not a handle.
		/// embedSources crosses as a four-byte BOOL. embeddedFileSizeLimitBytes is a signed int, so
		/// the largest limit it can express is 2147483647 bytes.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "ProjectCommands_CreateProject", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ProjectCommands_CreateProject(string filePath, string projectTitle, string projectDescription, string userName, string userInitials, bool embedSources, int embeddedFileSizeLimitBytes, IntPtr optionalArguments);

		/// <summary>
		/// Has no arguments and returns an int status.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_StartStack", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int StackCommands_StartStack();

		/// <summary>
		/// Has no arguments and returns nothing, so no failure can be observed through this
		/// signature.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_StopStack", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void StackCommands_StopStack();

		/// <summary>
		/// The returned native char pointer is copied into a managed string by the marshaler, which
		/// then frees the native buffer with CoTaskMemFree. The native side must therefore allocate
		/// the buffer in a compatible way.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_VersionString", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern string StackCommands_VersionString();

		/// <summary>
		/// The string return is marshaled in the same way as StackCommands_VersionString.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_BuildIdentifier", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern string StackCommands_BuildIdentifier();

		/// <summary>
		/// Returns a plain int with no callbacks.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_MajorVersion", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int StackCommands_MajorVersion();

		/// <summary>
		/// Returns a plain int like StackCommands_MajorVersion.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_MinorVersion", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int StackCommands_MinorVersion();

		/// <summary>
		/// The schema version comes back as a string, not as an int, and is freed the same way as
		/// the other string returns.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "StackCommands_ProjectSchemaVersion", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern string StackCommands_ProjectSchemaVersion();

		/// <summary>
		/// rid is a ulong, the type every _Async import returns, and the call returns nothing.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "nvCancelRequest", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern void nvCancelRequest(IntPtr s, ulong rid);

		/// <summary>
		/// Returns a C# char. With the default Ansi char set this corresponds to a single-byte
		/// native char, so callers compare it against a character value rather than a bool.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "ProjectCommands_ProjectIsReadOnly", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern char ProjectCommands_ProjectIsReadOnly(IntPtr s);

		/// <summary>
		/// Synchronous and void; it takes only the IntPtr argument.
		/// </summary>
		[DllImport("slayer.dll", EntryPoint = "ProjectCommands_Flush", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern void ProjectCommands_Flush(IntPtr s);

		/// <summary>
		/// These are public consts, so their values are copied into every assembly that reads them
		/// at compile time, and changing one requires rebuilding those callers. Each is a lowercase
		/// hyphenated GUID string, the same form Guid.ToString() produces, so ordinal comparison
		/// with that output matches.
		/// </summary>
		public const string NVIVO_SYSTEM_INTERNALS_FOLDER_ID = "89288984-4637-42a8-8999-fcb8334bda68";

		/// <summary>
		/// Its type string fits directly into the string folderId and parentFolderId parameters of
		/// the folder imports above without any parsing.
		/// </summary>
		public const string NVIVO_SYSTEM_EXTERNALS_FOLDER_ID = "ef0b2cde-0011-4402-b2da-a46835002ee8";

		/// <summary>
		/// Like every constant here, it can be turned into a Guid with Guid.Parse if a Guid-typed
		/// value is needed.
		/// </summary>
		public const string NVIVO_SYSTEM_MEMOS_FOLDER_ID = "873a1261-0a3e-4aad-ba0b-ed541eb4d56f";

		/// <summary>
		/// Can be passed as the folderId argument of nvGetNodeFolderContents_Async, which takes a
		/// string.
		/// </summary>
		public const string NVIVO_SYSTEM_HIERARCHICAL_NODE_FOLDER_ID = "f1450eed-d162-4cc9-b45d-6724156f7220";

		/// <summary>
		/// Has the same 36-character format as its neighbours.
		/// </summary>
		public const string NVIVO_SYSTEM_NODE_MATRICES_FOLDER_ID = "22feff40-2a40-4cd2-8432-cd34d59596cd";

		public const string NVIVO_SYSTEM_RELATIONSHIPS_FOLDER_ID = "22f3f7c5-795e-46da-81ef-c0e8ac5f4be8";

		public const string NVIVO_SYSTEM_SETS_FOLDER_ID = "661815a8-37e9-4b73-b85c-bd8f8bd9d9b1";

		public const string NVIVO_SYSTEM_SEARCH_FOLDERS_FOLDER_ID = "825192be-7862-41d6-b370-d53ff21ab1fa";

		/// <summary>
		/// Fits the string folder id parameters in the same way as the other constants.
		/// </summary>
		public const string NVIVO_SYSTEM_QUERIES_FOLDER_ID = "c305768f-b6e6-458e-a103-05e8f3b4f4ec";

		public const string NVIVO_SYSTEM_RESULTS_FOLDER_ID = "1caff737-3567-4f9c-8cbf-af8d162daee2";

		public const string NVIVO_SYSTEM_MODELS_FOLDER_ID = "1c4980cf-a824-4f08-a227-5ba7d96fba02";

		/// <summary>
		/// Usable as a string folder id, although nvGetMemoLinkFolderContents_Async itself takes no
		/// folder id argument.
		/// </summary>
		public const string NVIVO_SYSTEM_MEMO_LINKS_FOLDER_ID = "d983839d-61d5-4d48-86fc-b7823e1ea892";

		public const string NVIVO_SYSTEM_SEE_ALSO_LINKS_FOLDER_ID = "14aab117-972a-4ec1-b7e3-5db21c4e071e";

		public const string NVIVO_SYSTEM_ANNOTATIONS_FOLDER_ID = "bfd30254-74c5-46e6-9e1c-ca3918508c43";

		/// <summary>
		/// This value and the node classifications id below are distinct strings, so an ordinal
		/// comparison tells them apart.
		/// </summary>
		public const string NVIVO_SYSTEM_SOURCE_CLASSIFICATIONS_FOLDER_ID = "72218145-56bb-4ffa-a6d5-348f5d4766f1";

		public const string NVIVO_SYSTEM_NODE_CLASSIFICATIONS_FOLDER_ID = "987effb2-cc02-469b-9bb3-e345bb8f8362";

		public const string NVIVO_SYSTEM_RELATIONSHIP_TYPES_FOLDER_ID = "287a0505-40ac-4c5d-aeaf-cad2c4907094";

		public const string NVIVO_SYSTEM_RESULT_QUERY_FOLDER_ID = "76ef5ea7-07cc-4c7f-97e2-d498285c1706";

		public const string NVIVO_SYSTEM_REPORTS_FOLDER_ID = "75dbb569-0a51-48f7-ae85-ad667ddbb8dd";

		public const string NVIVO_SYSTEM_EXTRACTS_FOLDER_ID = "1c4bb340-80fc-4452-8ac0-99422f7b3be4";

		/// <summary>
		/// Can be compared against folder ids in the same way as the other constants.
		/// </summary>
		public const string NVIVO_SYSTEM_FRAMEWORK_MATRICES_FOLDER_ID = "243b1868-533c-47dc-b53d-aab01aa3dbcd";

		/// <summary>
		/// Last of the 22 folder id constants declared here.
		/// </summary>
		public const string NVIVO_SYSTEM_SUMMARIES_FOLDER_ID = "b7f9eb44-fd6e-43cb-bd56-b3892dc150d7";

		/// <summary>
		/// Readonly, so it can be assigned only in a constructor or field initializer of Slayer.
		/// Its IntPtr type matches the pid argument of the _Async imports and the value that
		/// ProjectCommands_OpenProject returns.
		/// </summary>
		private readonly IntPtr _projectId;

		/// <summary>
		/// Its type matches the Guid stackIdentifier parameter of ProjectCommands_OpenProject, and
		/// being readonly it stays fixed once the instance is constructed.
		/// </summary>
		private readonly Guid _stackIdentifier;

		/// <summary>
		/// Starts out false, as every bool field does, on a new instance; Slayer implements
		/// IDisposable.
		/// </summary>
		private bool _isDisposed;

		/// <summary>
		/// Holding the handler in an instance field keeps that delegate reachable for as long as
		/// the Slayer instance is reachable.
		/// </summary>
		private ServiceMethodCompleteEventHandler _serviceMethodComplete;

		/// <summary>
		/// Not readonly, so it can be replaced after construction, and it is null until something
		/// assigns it.
		/// </summary>
		private SubscriptionManager _subscriptionManager;
	}
}
