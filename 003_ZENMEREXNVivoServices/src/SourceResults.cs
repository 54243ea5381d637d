/*
 * Converts the native result structs of source operations into managed result objects, and managed
 * results back into native structs. Each class pairs an instance FromIntPtr that copies a struct
 * out of unmanaged memory, an AsStruct that writes the managed values into a fresh HGlobal block,
 * and a static ReleaseStruct that frees such a block. FromIntPtr always copies the five status
 * fields inherited from ResultBase first, then copies the payload only when Successful holds.
 * After a failure the payload properties keep their prior values, which is null or zero for a
 * newly built object. A pointer returned by AsStruct belongs to the caller, who must pass it to
 * the ReleaseStruct of the same class. Classes holding nested DTOs or arrays release those before
 * the outer block.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
#region FetchData

    /// <summary>
    /// Result of a fetch-data call, carrying a url string and the embeddedInDatabase flag. Both are
    /// copied from the native struct only when the status fields mark the result as successful.
    /// </summary>
    public class FetchDataResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Set from the struct only on success. It stays null when the object was built through the
        /// IntPtr constructor from a failed result.
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// This is false both on a new instance and on a failed result, so false alone does not
        /// prove a real answer. Check Successful before relying on it.
        /// </summary>
        public bool embeddedInDatabase { get; set; }

    #endregion

    #region Constructors

        /// <summary>
        /// Leaves every property at its default. Use it to build a result in managed code that
        /// AsStruct will later turn into a native block.
        /// </summary>
        public FetchDataResult()
        {
        }

        /// <summary>
        /// Fills the object from the struct at structPtr, which must point at a valid
        /// nvFetchDataResultStruct because PtrToStructure reads it without checks. The pointer is
        /// neither stored nor freed, so its memory stays with whoever allocated it.
        /// </summary>
        public FetchDataResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

    #endregion

        #region Marshalling members

        /// <summary>
        /// Reads in two stages: the status fields unconditionally, then the payload only if
        /// Successful. Being sealed, no further subclass can change this reading order.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            // PtrToStructure builds a managed copy of the struct. Later changes to the native
            // memory therefore do not reach this object.
            nvFetchDataResultStruct resultStruct = (nvFetchDataResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvFetchDataResultStruct));
            // The status fields are copied even for failed or cancelled results. This lets callers
            // still inspect ErrorCode, RequestId and RevisionId when no payload arrives.
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            // The Successful check runs only after all five status fields are assigned. On failure
            // url and embeddedInDatabase keep whatever they held before the call.
            if (!Successful)
            {
                return;
            }

            url = resultStruct.url;
            embeddedInDatabase = resultStruct.embeddedInDatabase;
        }

        /// <summary>
        /// Writes only url and embeddedInDatabase into a new struct, so the struct's status fields
        /// stay at their default values. The returned block must later be passed to
        /// FetchDataResult.ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvFetchDataResultStruct resultStruct = new nvFetchDataResultStruct();
            resultStruct.url = url;
            resultStruct.embeddedInDatabase = embeddedInDatabase;

            // SizeOf(resultStruct) is the unmanaged size of the struct layout, which is how much
            // StructureToPtr writes. AllocHGlobal memory holds no defined contents until that
            // write.
            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            // fDeleteOld is false because the block is freshly allocated. Passing true would make
            // the marshaller try to free pointer fields read from uninitialised memory.
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            // Ownership of the HGlobal block passes to the caller along with this pointer.
            return resultStructPtr;
        }

        /// <summary>
        /// The new modifier hides the base ReleaseStruct. Being static, the call is bound at
        /// compile time, so callers must name this class to reach this version.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            // Frees just the outer block. structPtr must come from AllocHGlobal, as the pointers
            // returned by AsStruct do.
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region FetchWaveformData

    /// <summary>
    /// Result carrying a single url payload. It follows the same read, write and free pattern as
    /// FetchDataResult.
    /// </summary>
    public class FetchWaveformDataResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Filled only when the native result is successful; otherwise it keeps its previous value,
        /// null for a fresh object.
        /// </summary>
        public string url { get; set; }

        #endregion

    #region Constructors

        public FetchWaveformDataResult()
        {
        }

        /// <summary>
        /// Copies the struct at structPtr into this object. The caller keeps ownership of that
        /// native memory.
        /// </summary>
        public FetchWaveformDataResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

    #endregion

    #region Marshalling members

        /// <summary>
        /// Copies the status fields first, then url only on success.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            // structPtr must point at an nvFetchWaveformDataResultStruct. Reading another layout
            // would mis-map every field.
            nvFetchWaveformDataResultStruct resultStruct = (nvFetchWaveformDataResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvFetchWaveformDataResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            // The early return leaves url untouched on failure.
            if (!Successful)
            {
                return;
            }

            url = resultStruct.url;
        }

        /// <summary>
        /// Only url is written, so ErrorCode, Cancelled and the other status fields go out with
        /// their struct defaults.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvFetchWaveformDataResultStruct resultStruct = new nvFetchWaveformDataResultStruct();
            resultStruct.url = url;

            // The size comes from the unmanaged layout of nvFetchWaveformDataResultStruct, and the
            // memory is left uninitialised until the next line.
            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Static and hidden with new, so it must be called through FetchWaveformDataResult to pair
        /// with this AsStruct.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region FinishedFetchingData

    /// <summary>
    /// Result with no payload of its own. Only the status fields inherited from ResultBase carry
    /// information.
    /// </summary>
    public class FinishedFetchingDataResult : ResultBase
    {
    #region Constructors

        public FinishedFetchingDataResult()
        {
        }

        /// <summary>
        /// Only the status fields are read from structPtr, so every property the caller sees comes
        /// from ResultBase.
        /// </summary>
        public FinishedFetchingDataResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

    #endregion

    #region Marshalling members

        /// <summary>
        /// There is no Successful check here because there is no payload to gate. The status fields
        /// are copied whatever their values.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvFinishedFetchingDataResultStruct resultStruct = (nvFinishedFetchingDataResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvFinishedFetchingDataResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        /// <summary>
        /// The struct is created empty, so the native block carries only default values, including
        /// for the status fields.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvFinishedFetchingDataResultStruct resultStruct = new nvFinishedFetchingDataResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Frees the single block produced by AsStruct, as nothing nested is attached to it.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }
#endregion

#region EnterEditMode

    /// <summary>
    /// Result whose payload is a single int named result, copied only on success.
    /// </summary>
    public class EnterEditModeResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Stays 0 on a failed result. A caller cannot tell that from a real 0 without checking
        /// Successful.
        /// </summary>
        public int result { get; set; }

        #endregion

    #region Constructors

        public EnterEditModeResult()
        {
        }

        /// <summary>
        /// Reads an nvEnterEditModeResultStruct at structPtr, leaving that memory owned by the
        /// caller.
        /// </summary>
        public EnterEditModeResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

    #endregion

    #region Marshalling members

        /// <summary>
        /// Status fields are copied unconditionally; the int payload follows only on success.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvEnterEditModeResultStruct resultStruct = (nvEnterEditModeResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvEnterEditModeResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            // On failure result keeps its earlier value rather than being reset to zero.
            if (!Successful)
            {
                return;
            }

            result = resultStruct.result;
        }

        /// <summary>
        /// Copies result into a new struct. The block must be freed through
        /// EnterEditModeResult.ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvEnterEditModeResultStruct resultStruct = new nvEnterEditModeResultStruct();
            resultStruct.result = result;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// A FreeHGlobal of the block alone, matching the AllocHGlobal in AsStruct.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }
#endregion

#region LeaveEditMode

    /// <summary>
    /// Mirrors EnterEditModeResult field for field, but reads and writes
    /// nvLeaveEditModeResultStruct instead.
    /// </summary>
    public class LeaveEditModeResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Copied only on success and left unchanged otherwise, so read Successful before trusting
        /// it.
        /// </summary>
        public int result { get; set; }

        #endregion

    #region Constructors

        public LeaveEditModeResult()
        {
        }

        public LeaveEditModeResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

    #endregion

    #region Marshalling members

        /// <summary>
        /// Applies the same two-stage read as the other results: status always, payload only if
        /// Successful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvLeaveEditModeResultStruct resultStruct = (nvLeaveEditModeResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvLeaveEditModeResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (!Successful)
            {
                return;
            }

            result = resultStruct.result;
        }

        /// <summary>
        /// Status fields are not written, so the native struct reports default status whatever this
        /// object holds.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvLeaveEditModeResultStruct resultStruct = new nvLeaveEditModeResultStruct();
            resultStruct.result = result;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Must be matched with a pointer from this class's AsStruct, because FreeHGlobal only
        /// pairs with AllocHGlobal.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }
#endregion

#region GetSource

    /// <summary>
    /// Result whose payload is a nested SourceFolderContentDto. The nested data makes its
    /// marshalling and release steps span two levels.
    /// </summary>
    public class GetSourceResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Built from the nested struct field on success and null after a failed read.
        /// </summary>
        public SourceFolderContentDto sourceFolderContentDTO { get; set; }

        #endregion

    #region Constructors

        public GetSourceResult()
        {
        }

        /// <summary>
        /// Builds the managed DTO tree from structPtr without freeing or keeping the native memory.
        /// </summary>
        public GetSourceResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields, then converts the nested struct into a DTO only if Successful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvGetSourceResultStruct resultStruct = (nvGetSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetSourceResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (!Successful)
            {
                return;
            }

            // The DTO's own constructor converts the nested struct field. This object then holds
            // only managed data.
            sourceFolderContentDTO = new SourceFolderContentDto(resultStruct.sourceFolderContentDTO);
        }

        /// <summary>
        /// sourceFolderContentDTO must be non-null here. On an object filled from a failed struct
        /// it is null, and the AsStruct call below throws NullReferenceException.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetSourceResultStruct resultStruct = new nvGetSourceResultStruct();
            // The nested value returned by the DTO is stored inside the outer struct. It must
            // therefore be released through GetSourceResult.ReleaseStruct rather than a bare
            // FreeHGlobal.
            resultStruct.sourceFolderContentDTO = sourceFolderContentDTO.AsStruct();

            // Allocates only the outer block. The nested data was produced by the DTO's AsStruct
            // call above.
            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Reads the outer block back to reach the nested value, releases that value with
        /// SourceFolderContentDto.ReleaseStruct, and only then frees the outer block.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            // This read has to happen before FreeHGlobal, since afterwards the block's contents
            // are no longer valid to access.
            nvGetSourceResultStruct resultStruct = (nvGetSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetSourceResultStruct));
            SourceFolderContentDto.ReleaseStruct(resultStruct.sourceFolderContentDTO);

            // Freed last so the nested field could still be read above.
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region GetSourceProperties

    /// <summary>
    /// Result pairing a SourcePropertiesDto with an AssignedClassificationDto. Both are built from
    /// nested structs and released together.
    /// </summary>
    public class GetSourcePropertiesResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Null until a successful FromIntPtr sets it, and left alone on failure.
        /// </summary>
        public SourcePropertiesDto sourceProperties { get; set; }
        /// <summary>
        /// Set in the same successful branch as sourceProperties, so after FromIntPtr both are set
        /// or neither is changed.
        /// </summary>
        public AssignedClassificationDto assignedClassification { get; set; }

        #endregion

    #region Constructors

        public GetSourcePropertiesResult()
        {
        }

        /// <summary>
        /// Converts both nested structs at structPtr into DTOs when the result is successful.
        /// </summary>
        public GetSourcePropertiesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvGetSourcePropertiesResultStruct resultStruct = (nvGetSourcePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetSourcePropertiesResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            // Unlike the early-return style used elsewhere, the payload sits inside a positive
            // Successful branch. The effect is the same: failure skips both DTO constructions.
            if (Successful)
            {
                sourceProperties = new SourcePropertiesDto(resultStruct.sourceProperties);
                assignedClassification = new AssignedClassificationDto(resultStruct.assignedClassification);
            }
        }

        /// <summary>
        /// Both DTO properties must be set before calling this, since each one's AsStruct is called
        /// directly and a null property throws.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetSourcePropertiesResultStruct resultStruct = new nvGetSourcePropertiesResultStruct();
            // Each DTO writes its own nested struct value into a field of the outer struct.
            resultStruct.sourceProperties = sourceProperties.AsStruct();
            resultStruct.assignedClassification = assignedClassification.AsStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Releases the two nested values through their own DTO ReleaseStruct methods before
        /// freeing the outer block.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            // The outer block is read back here to get both nested field values while it is still
            // allocated.
            nvGetSourcePropertiesResultStruct resultStruct = (nvGetSourcePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetSourcePropertiesResultStruct));
            SourcePropertiesDto.ReleaseStruct(resultStruct.sourceProperties);
            AssignedClassificationDto.ReleaseStruct(resultStruct.assignedClassification);

            // Freed after both nested releases, since freeing it first would lose access to those
            // fields.
            Marshal.FreeHGlobal(structPtr);
        }
        #endregion
    }

#endregion

#region GetMultipleSourceProperties

    /// <summary>
    /// Result carrying two lists, one of source properties and one of assigned classifications,
    /// each converted from an array field of the native struct.
    /// </summary>
    public class GetMultipleSourcePropertiesResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Produced on success by Conversions.ListFromSourcePropertiesArray from the struct's
        /// sourcesProperties field.
        /// </summary>
        public System.Collections.Generic.List<SourcePropertiesDto> sourcesProperties { get; set; }
        /// <summary>
        /// Converted independently of sourcesProperties by a separate Conversions helper.
        /// </summary>
        public System.Collections.Generic.List<AssignedClassificationDto> assignedClassifications { get; set; }

        #endregion

    #region Constructors

        public GetMultipleSourcePropertiesResult()
        {
        }

        /// <summary>
        /// Reads the struct at structPtr and builds both lists when the result is successful.
        /// </summary>
        public GetMultipleSourcePropertiesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields first, then both list payloads only if Successful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvGetMultipleSourcePropertiesResultStruct resultStruct = (nvGetMultipleSourcePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetMultipleSourcePropertiesResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (!Successful)
            {
                // On failure both lists keep their previous values, null for an object from this
                // constructor.
                return;
            }

            sourcesProperties = Conversions.ListFromSourcePropertiesArray(resultStruct.sourcesProperties);
            assignedClassifications = Conversions.ListFromAssignedClassificationArray(resultStruct.assignedClassifications);
        }

        internal sealed override IntPtr AsStruct()
        {
            nvGetMultipleSourcePropertiesResultStruct resultStruct = new nvGetMultipleSourcePropertiesResultStruct();
            // The two lists go through separate Conversions helpers, each producing the array
            // value stored in its own struct field.
            resultStruct.sourcesProperties = Conversions.SourcePropertiesArrayFromSourcePropertiesList(sourcesProperties);
            resultStruct.assignedClassifications = Conversions.AssignedClassificationArrayFromAssignedClassificationList(assignedClassifications);

            // Only the outer struct is allocated here. The array data hangs off the fields filled
            // above.
            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Releases each array value with its matching Conversions helper, then frees the outer
        /// block.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            // The outer block must still be allocated while this read pulls out both array fields.
            nvGetMultipleSourcePropertiesResultStruct resultStruct = (nvGetMultipleSourcePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetMultipleSourcePropertiesResultStruct));
            Conversions.ReleaseSourcePropertiesArray(resultStruct.sourcesProperties);
            Conversions.ReleaseAssignedClassificationArray(resultStruct.assignedClassifications);

            // Comes last so the array fields were readable for the release calls above.
            Marshal.FreeHGlobal(structPtr);
        }
        #endregion
    }

#endregion

#region UpdateStreamSourceProperties

    /// <summary>
    /// Result with no payload. Its information lies entirely in the inherited status fields.
    /// </summary>
    public class UpdateStreamSourcePropertiesResult : ResultBase
    {
    #region Constructors

        public UpdateStreamSourcePropertiesResult()
        {
        }

        public UpdateStreamSourcePropertiesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the five status fields with no Successful check, since there is nothing else to
        /// gate.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvUpdateStreamSourcePropertiesResultStruct resultStruct = (nvUpdateStreamSourcePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvUpdateStreamSourcePropertiesResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        /// <summary>
        /// Produces a block holding a default struct. Free it with this class's ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvUpdateStreamSourcePropertiesResultStruct resultStruct = new nvUpdateStreamSourcePropertiesResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region LinkOrEmbedStreamSource

    /// <summary>
    /// Result with no payload beyond the status fields, using the same pattern as
    /// UpdateStreamSourcePropertiesResult.
    /// </summary>
    public class LinkOrEmbedStreamSourceResult : ResultBase
    {
    #region Constructors

        public LinkOrEmbedStreamSourceResult()
        {
        }

        public LinkOrEmbedStreamSourceResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Only status fields are read; structPtr stays owned by the caller.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvLinkOrEmbedStreamSourceResultStruct resultStruct = (nvLinkOrEmbedStreamSourceResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvLinkOrEmbedStreamSourceResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        /// <summary>
        /// The new struct is never filled in, so the block carries default values for every field.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvLinkOrEmbedStreamSourceResultStruct resultStruct = new nvLinkOrEmbedStreamSourceResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Frees the block from AsStruct; nothing nested needs releasing first.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region GetExternalProperties

    /// <summary>
    /// Result pairing an ExternalPropertiesDto with an AssignedClassificationDto. Its marshalling
    /// matches GetSourcePropertiesResult but uses a different struct type.
    /// </summary>
    public class GetExternalPropertiesResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Null until a successful read, and unchanged after a failed one.
        /// </summary>
        public ExternalPropertiesDto externalProperties { get; set; }
        public AssignedClassificationDto assignedClassification { get; set; }

        #endregion

    #region Constructors

        public GetExternalPropertiesResult()
        {
        }

        public GetExternalPropertiesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Status fields are always copied; both DTOs are built only inside the Successful branch.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvGetExternalPropertiesResultStruct resultStruct = (nvGetExternalPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetExternalPropertiesResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            // Both DTOs are created together, so a successful read sets both properties.
            if (Successful)
            {
                externalProperties = new ExternalPropertiesDto(resultStruct.externalProperties);
                assignedClassification = new AssignedClassificationDto(resultStruct.assignedClassification);
            }
        }

        /// <summary>
        /// Requires both DTO properties to be non-null, because each is dereferenced directly.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetExternalPropertiesResultStruct resultStruct = new nvGetExternalPropertiesResultStruct();
            // The nested value from each DTO is stored in the outer struct and must be released
            // through this class's ReleaseStruct.
            resultStruct.externalProperties = externalProperties.AsStruct();
            resultStruct.assignedClassification = assignedClassification.AsStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Reads the outer block back, releases both nested values through their DTO helpers, then
        /// frees the block itself.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            nvGetExternalPropertiesResultStruct resultStruct = (nvGetExternalPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetExternalPropertiesResultStruct));
            ExternalPropertiesDto.ReleaseStruct(resultStruct.externalProperties);
            AssignedClassificationDto.ReleaseStruct(resultStruct.assignedClassification);

            // Freed only after the nested fields have been read and released.
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region UpdateExternalProperties

    /// <summary>
    /// Status-only result; its marshalling members carry no payload.
    /// </summary>
    public class UpdateExternalPropertiesResult : ResultBase
    {
    #region Constructors

        public UpdateExternalPropertiesResult()
        {
        }

        public UpdateExternalPropertiesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// No Successful check is needed, as only status fields exist to copy.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvUpdateExternalPropertiesResultStruct resultStruct = (nvUpdateExternalPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvUpdateExternalPropertiesResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        /// <summary>
        /// Writes a default struct into a new HGlobal block owned by the caller.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvUpdateExternalPropertiesResultStruct resultStruct = new nvUpdateExternalPropertiesResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region LinkMemo

    /// <summary>
    /// Status-only result. The caller reads the outcome from the inherited status fields.
    /// </summary>
    public class LinkMemoResult : ResultBase
    {
    #region Constructors

        public LinkMemoResult()
        {
        }

        public LinkMemoResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields from the struct at structPtr without gating on Successful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvLinkMemoResultStruct resultStruct = (nvLinkMemoResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvLinkMemoResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        /// <summary>
        /// Produces a default-valued struct block, freed with LinkMemoResult.ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvLinkMemoResultStruct resultStruct = new nvLinkMemoResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region UnlinkMemo

    /// <summary>
    /// Status-only result with the same shape as LinkMemoResult, but using
    /// nvUnlinkMemoResultStruct.
    /// </summary>
    public class UnlinkMemoResult : ResultBase
    {
    #region Constructors

        public UnlinkMemoResult()
        {
        }

        public UnlinkMemoResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Only the status fields are copied; there is no payload to gate.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvUnlinkMemoResultStruct resultStruct = (nvUnlinkMemoResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvUnlinkMemoResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        internal sealed override IntPtr AsStruct()
        {
            nvUnlinkMemoResultStruct resultStruct = new nvUnlinkMemoResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Frees the block from AsStruct and nothing else.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region FindLinkedMemo

    /// <summary>
    /// Result whose payload is a memoId string, set only on success.
    /// </summary>
    public class FindLinkedMemoResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Stays null, or at its prior value, when the result is not successful.
        /// </summary>
        public string memoId { get; set; }

        #endregion

    #region Constructors

        public FindLinkedMemoResult()
        {
        }

        public FindLinkedMemoResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields, then memoId inside a Successful branch.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvFindLinkedMemoResultStruct resultStruct = (nvFindLinkedMemoResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvFindLinkedMemoResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (Successful)
            {
                memoId = resultStruct.memoId;
            }
        }

        /// <summary>
        /// Copies memoId into a new struct; the status fields in the block stay at their defaults.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvFindLinkedMemoResultStruct resultStruct = new nvFindLinkedMemoResultStruct();
            resultStruct.memoId = memoId;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region FindLinkedBusinessObject

    /// <summary>
    /// Result whose payload is a businessObjectId string, filled only on success.
    /// </summary>
    public class FindLinkedBusinessObjectResult : ResultBase
    {
        #region Properties
        
        /// <summary>
        /// Unchanged by a failed read, so check Successful before using it.
        /// </summary>
        public string businessObjectId { get; set; }
        
        #endregion

    #region Constructors

        public FindLinkedBusinessObjectResult()
        {
        }

        public FindLinkedBusinessObjectResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields, then the id only when Successful holds.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvFindLinkedBusinessObjectResultStruct resultStruct = (nvFindLinkedBusinessObjectResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvFindLinkedBusinessObjectResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (Successful)
            {
                businessObjectId = resultStruct.businessObjectId;
            }
        }

        /// <summary>
        /// Writes businessObjectId into a new block that the caller frees with this class's
        /// ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvFindLinkedBusinessObjectResultStruct resultStruct = new nvFindLinkedBusinessObjectResultStruct();
            resultStruct.businessObjectId = businessObjectId;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }
#endregion

#region StartDocumentConversion

    /// <summary>
    /// Result carrying a single url, copied only on success.
    /// </summary>
    public class StartDocumentConversionResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Left unchanged, and so null for a fresh object, when the conversion start did not
        /// succeed.
        /// </summary>
        public string url { get; set; }

        #endregion

    #region Constructors

        public StartDocumentConversionResult()
        {
        }

        public StartDocumentConversionResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields, then returns early before url if the result is unsuccessful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvStartDocumentConversionResultStruct resultStruct = (nvStartDocumentConversionResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvStartDocumentConversionResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (!Successful)
            {
                return;
            }

            url = resultStruct.url;
        }

        /// <summary>
        /// Only url is written. The returned pointer must be freed through
        /// StartDocumentConversionResult.ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvStartDocumentConversionResultStruct resultStruct = new nvStartDocumentConversionResultStruct();
            resultStruct.url = url;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region PerformDocumentConversion

    /// <summary>
    /// Result carrying two url strings, document_url and plaintext_url, both copied only on
    /// success.
    /// </summary>
    public class PerformDocumentConversionResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Set together with plaintext_url, so after a successful read both come from the same
        /// struct.
        /// </summary>
        public string document_url { get; set; }
        /// <summary>
        /// Stays null alongside document_url when FromIntPtr sees a failed result.
        /// </summary>
        public string plaintext_url { get; set; }

        #endregion

    #region Constructors

        public PerformDocumentConversionResult()
        {
        }

        public PerformDocumentConversionResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

    #region Marshalling members

        /// <summary>
        /// Copies the status fields first, then both urls only if Successful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvPerformDocumentConversionResultStruct resultStruct = (nvPerformDocumentConversionResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvPerformDocumentConversionResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            // The early return on failure skips both url assignments, leaving them at their prior
            // values.
            if (!Successful)
            {
                return;
            }

            document_url = resultStruct.document_url;
            plaintext_url = resultStruct.plaintext_url;
        }

        /// <summary>
        /// Copies both urls into a new struct, leaving its status fields at their defaults.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvPerformDocumentConversionResultStruct resultStruct = new nvPerformDocumentConversionResultStruct();
            resultStruct.document_url = document_url;
            resultStruct.plaintext_url = plaintext_url;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// A single FreeHGlobal for the block returned by AsStruct.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region EndDocumentConversion

    /// <summary>
    /// Status-only result; success or failure is read from the inherited fields.
    /// </summary>
    public class EndDocumentConversionResult : ResultBase
    {
    #region Constructors

        public EndDocumentConversionResult()
        {
        }

        public EndDocumentConversionResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies only the status fields, so no Successful check is needed.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvEndDocumentConversionResultStruct resultStruct = (nvEndDocumentConversionResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvEndDocumentConversionResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
        }

        /// <summary>
        /// Allocates and writes an all-default struct block owned by the caller.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvEndDocumentConversionResultStruct resultStruct = new nvEndDocumentConversionResultStruct();

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region GetPlainText

    /// <summary>
    /// Result carrying a url payload, copied only on success.
    /// </summary>
    public class GetPlainTextResult : ResultBase
    {
    #region Properties

        /// <summary>
        /// Stays null, or at its previous value, after a failed read.
        /// </summary>
        public string url { get; set; }

        #endregion

    #region Constructors

        public GetPlainTextResult()
        {
        }

        public GetPlainTextResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        #endregion

        #region Marshalling members

        /// <summary>
        /// Copies the status fields, then url only when Successful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvGetPlainTextResultStruct resultStruct = (nvGetPlainTextResultStruct)Marshal.PtrToStructure(structPtr, typeof (nvGetPlainTextResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;

            if (!Successful)
            {
                return;
            }

            url = resultStruct.url;
        }

        /// <summary>
        /// Writes url into a new block; free it with GetPlainTextResult.ReleaseStruct.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetPlainTextResultStruct resultStruct = new nvGetPlainTextResultStruct();
            resultStruct.url = url;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

        #endregion
    }

#endregion

#region SubscribeToObject
    /// <summary>
    /// Result carrying a subscriptionID number and a subscriptionKey string, both set only on
    /// success.
    /// </summary>
    public class SubscribeToObjectResult : ResultBase
    {
        #region Properties

        /// <summary>
        /// A ulong that stays 0 after a failed read. Zero alone does not indicate failure without
        /// checking Successful.
        /// </summary>
        public ulong subscriptionID { get; set; }
        /// <summary>
        /// Copied in the same successful step as subscriptionID, so the pair comes from one struct.
        /// </summary>
        public string subscriptionKey { get; set; }

        #endregion

    #region Constructors
        public SubscribeToObjectResult()
        {
        }

        public SubscribeToObjectResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }
        #endregion
       
    #region Marshalling members

        /// <summary>
        /// Copies the status fields, then returns before touching the subscription fields if the
        /// result is unsuccessful.
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            nvSubscribeToObjectResultStruct resultStruct = (nvSubscribeToObjectResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSubscribeToObjectResultStruct));
            ErrorCode = resultStruct.ErrorCode;
            Cancelled = resultStruct.Cancelled;
            Undoable = resultStruct.Undoable;
            RequestId = resultStruct.RequestId;
            RevisionId = resultStruct.RevisionId;
            // The check runs right after the status fields are assigned, which gates both payload
            // fields together.
            if (!Successful)
            {
                return;
            }

            subscriptionID = resultStruct.subscriptionID;
            subscriptionKey = resultStruct.subscriptionKey;
        }

        /// <summary>
        /// Writes both subscription fields into a new struct; its status fields keep their
        /// defaults.
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvSubscribeToObjectResultStruct resultStruct = new nvSubscribeToObjectResultStruct();
            resultStruct.subscriptionID = subscriptionID;
            resultStruct.subscriptionKey = subscriptionKey;

            IntPtr resultStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, resultStructPtr, false);

            return resultStructPtr;
        }

        /// <summary>
        /// Frees the block from AsStruct; it must be called through this class, as the static
        /// method hides the base one.
        /// </summary>
        internal new static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }
        #endregion
    }
    #endregion
}
