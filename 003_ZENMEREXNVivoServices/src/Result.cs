/*
 * Turns the outcome of classification and attribute operations into managed objects as it crosses
 * the unmanaged boundary. ResultBase holds the fields every result shares: an error code, cancel
 * and undo flags, and request and revision numbers. Each derived class pairs with its own
 * nv…ResultStruct and adds whatever payload that operation returns. FromIntPtr copies the shared
 * fields first and reads the payload only when ErrorCode is zero, so a failed call leaves payload
 * properties at their defaults. AsStruct writes only the payload into a fresh unmanaged block, and
 * the matching static ReleaseStruct frees that block after releasing any nested block or string
 * array it points to.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
	/// Subclasses supply both directions of the conversion. Successful is virtual, so a subclass
	/// may redefine what counts as success.
	/// </summary>
	public abstract class ResultBase
	{
		/// <summary>
		/// Stays null until ErrorCode is first assigned, and the getter maps that null to
		/// int.MinValue.
		/// </summary>
		private int? _myErrorCode;
		public int ErrorCode 
		{
			// An unset code reads as int.MinValue rather than 0, so an object made with a
			// parameterless constructor and never filled is not Successful. Example: new
			// MergeClassificationsResult().ErrorCode is -2147483648, so Successful is false.
			get { return _myErrorCode.GetValueOrDefault(int.MinValue); }
			set { _myErrorCode = value; }
		}
		public bool Cancelled { get; set; }
		public bool Undoable { get; set; }
		public ulong RequestId { get; set; }
		public ulong RevisionId { get; set; }

		/// <summary>
		/// Zero is the only success value. Every other code, including the int.MinValue default,
		/// counts as failure and stops FromIntPtr from copying any payload.
		/// </summary>
		internal virtual bool Successful { get { return this.ErrorCode == 0; } }

		protected ResultBase()
		{
		}

		/// <summary>
		/// Implementations read the unmanaged result struct at structPtr into this object. They
		/// leave freeing structPtr to its owner.
		/// </summary>
		internal abstract void FromIntPtr(IntPtr structPtr);

		/// <summary>
		/// Implementations return a newly allocated unmanaged block, which the caller must free
		/// through the subclass's static ReleaseStruct.
		/// </summary>
		internal abstract IntPtr AsStruct();
	}

	/// <summary>
	/// Carries the id and name of a created classification. Both stay null whenever ErrorCode is
	/// nonzero.
	/// </summary>
	public class CreateClassificationResult : ResultBase
	{

		public string classificationId { get; set; }
		public string classificationName { get; set; }

		public CreateClassificationResult()
		{
		}

		public CreateClassificationResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvCreateClassificationResultStruct s = (nvCreateClassificationResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvCreateClassificationResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			// The header is copied before this test because Successful reads the ErrorCode just
			// assigned. In the other order, a fresh object would still report int.MinValue and the
			// payload would be skipped.
			if (this.Successful)
			{
				this.classificationId = s.classificationId;
				this.classificationName = s.classificationName;
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			// Only the payload is written. ErrorCode, Cancelled, Undoable, RequestId and
			// RevisionId keep whatever defaults a new struct has.
			nvCreateClassificationResultStruct s;
			s = new nvCreateClassificationResultStruct();
			s.classificationId = this.classificationId;
			s.classificationName = this.classificationName;
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		/// <summary>
		/// The struct holds no nested block here, so freeing the outer block is the whole release.
		/// </summary>
		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Has no payload, so FromIntPtr reads only the shared header and AsStruct marshals a default
	/// struct.
	/// </summary>
	public class MergeClassificationsResult : ResultBase
	{


		public MergeClassificationsResult()
		{
		}

		public MergeClassificationsResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvMergeClassificationsResultStruct s = (nvMergeClassificationsResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvMergeClassificationsResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvMergeClassificationsResultStruct s;
			s = new nvMergeClassificationsResultStruct();
			// Even a default struct gets its own block, so every result type follows the same
			// pattern: allocate with AsStruct, free with ReleaseStruct.
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// A header-only result, handled exactly like MergeClassificationsResult.
	/// </summary>
	public class UpdateClassificationPropertiesResult : ResultBase
	{


		public UpdateClassificationPropertiesResult()
		{
		}

		public UpdateClassificationPropertiesResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUpdateClassificationPropertiesResultStruct s = (nvUpdateClassificationPropertiesResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvUpdateClassificationPropertiesResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvUpdateClassificationPropertiesResultStruct s;
			s = new nvUpdateClassificationPropertiesResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Holds a ClassificationPropertiesDto built from a nested block that the unmanaged struct
	/// refers to.
	/// </summary>
	public class GetClassificationPropertiesResult : ResultBase
	{

		public ClassificationPropertiesDto classificationProperties { get; set; }

		public GetClassificationPropertiesResult()
		{
		}

		public GetClassificationPropertiesResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetClassificationPropertiesResultStruct s = (nvGetClassificationPropertiesResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvGetClassificationPropertiesResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				// The nested constructor runs only on success, so after a failed call the nested
				// field is never followed.
				this.classificationProperties = new ClassificationPropertiesDto(s.classificationProperties);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetClassificationPropertiesResultStruct s;
			s = new nvGetClassificationPropertiesResultStruct();
			// classificationProperties must be set first. After a failed FromIntPtr it is still
			// null, and this call would throw NullReferenceException. The nested block is
			// allocated before the outer one, and ReleaseStruct frees them in reverse order.
			s.classificationProperties = this.classificationProperties.AsStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Reads the struct back to recover the nested field. This has to happen before
			// FreeHGlobal releases the outer block, or the read would touch freed memory.
			nvGetClassificationPropertiesResultStruct s = (nvGetClassificationPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetClassificationPropertiesResultStruct));
			// The nested block is released through its own DTO's ReleaseStruct, so anything that
			// DTO allocated is freed its own way.
			ClassificationPropertiesDto.ReleaseStruct(s.classificationProperties);
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Does for an attribute what CreateClassificationResult does for a classification. attributeId
	/// and attributeName are set only on success.
	/// </summary>
	public class CreateAttributeResult : ResultBase
	{

		public string attributeId { get; set; }
		public string attributeName { get; set; }

		public CreateAttributeResult()
		{
		}

		public CreateAttributeResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvCreateAttributeResultStruct s = (nvCreateAttributeResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvCreateAttributeResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				this.attributeId = s.attributeId;
				this.attributeName = s.attributeName;
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvCreateAttributeResultStruct s;
			s = new nvCreateAttributeResultStruct();
			// As in the other payload classes, only the two payload fields are written and the
			// header stays at its defaults.
			s.attributeId = this.attributeId;
			s.attributeName = this.attributeName;
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Header-only result: nothing beyond the shared fields is read or written.
	/// </summary>
	public class UpdateAttributePropertiesResult : ResultBase
	{


		public UpdateAttributePropertiesResult()
		{
		}

		public UpdateAttributePropertiesResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUpdateAttributePropertiesResultStruct s = (nvUpdateAttributePropertiesResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvUpdateAttributePropertiesResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvUpdateAttributePropertiesResultStruct s;
			s = new nvUpdateAttributePropertiesResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Carries the ids of created attribute values as a list, converted from a string array in the
	/// unmanaged struct.
	/// </summary>
	public class CreateAttributeValuesResult : ResultBase
	{

		public System.Collections.Generic.List<string> attributeValueIds { get; set; }

		public CreateAttributeValuesResult()
		{
		}

		public CreateAttributeValuesResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvCreateAttributeValuesResultStruct s = (nvCreateAttributeValuesResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvCreateAttributeValuesResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				// Conversions.ListFromStringArray turns the unmanaged array field into a
				// List<string>. On failure attributeValueIds stays null.
				this.attributeValueIds = Conversions.ListFromStringArray(s.attributeValueIds);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvCreateAttributeValuesResultStruct s;
			s = new nvCreateAttributeValuesResultStruct();
			// Conversions.StringArrayFromStringList builds the array field that ReleaseStruct
			// later passes to Conversions.ReleaseStringArray, so the two calls must stay paired.
			s.attributeValueIds = Conversions.StringArrayFromStringList(this.attributeValueIds);
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// The array field is read back from the outer block and released before that block is
			// freed. Reversing the two steps would read freed memory.
			nvCreateAttributeValuesResultStruct s = (nvCreateAttributeValuesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCreateAttributeValuesResultStruct));
			Conversions.ReleaseStringArray(s.attributeValueIds);
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Follows the same nested-DTO pattern as GetClassificationPropertiesResult, with AttributeDto
	/// as the nested type.
	/// </summary>
	public class GetAttributePropertiesResult : ResultBase
	{

		public AttributeDto attributeProperties { get; set; }

		public GetAttributePropertiesResult()
		{
		}

		public GetAttributePropertiesResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetAttributePropertiesResultStruct s = (nvGetAttributePropertiesResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvGetAttributePropertiesResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				// Builds the AttributeDto only when ErrorCode is zero. Otherwise
				// attributeProperties stays null.
				this.attributeProperties = new AttributeDto(s.attributeProperties);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetAttributePropertiesResultStruct s;
			s = new nvGetAttributePropertiesResultStruct();
			// Requires attributeProperties to be non-null. It is null on any object read from a
			// failed call or never filled.
			s.attributeProperties = this.attributeProperties.AsStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			nvGetAttributePropertiesResultStruct s = (nvGetAttributePropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetAttributePropertiesResultStruct));
			// Frees the nested AttributeDto block first, while the outer block that points to it
			// is still valid.
			AttributeDto.ReleaseStruct(s.attributeProperties);
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Header-only result. Success or failure is known only from ErrorCode and the flags.
	/// </summary>
	public class AssignClassificationResult : ResultBase
	{


		public AssignClassificationResult()
		{
		}

		public AssignClassificationResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvAssignClassificationResultStruct s = (nvAssignClassificationResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvAssignClassificationResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvAssignClassificationResultStruct s;
			s = new nvAssignClassificationResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Header-only result, using the same allocate-then-release pairing as the other result types.
	/// </summary>
	public class SetAssignedAttributeValuesResult : ResultBase
	{


		public SetAssignedAttributeValuesResult()
		{
		}

		public SetAssignedAttributeValuesResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvSetAssignedAttributeValuesResultStruct s = (nvSetAssignedAttributeValuesResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvSetAssignedAttributeValuesResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvSetAssignedAttributeValuesResultStruct s;
			s = new nvSetAssignedAttributeValuesResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Header-only result. Its AsStruct and ReleaseStruct deal with a single block.
	/// </summary>
	public class UnassignClassificationResult : ResultBase
	{


		public UnassignClassificationResult()
		{
		}

		public UnassignClassificationResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUnassignClassificationResultStruct s = (nvUnassignClassificationResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvUnassignClassificationResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvUnassignClassificationResultStruct s;
			s = new nvUnassignClassificationResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Header-only result. The struct carries no ordering data back to managed code.
	/// </summary>
	public class ReorderAttributesForClassificationResult : ResultBase
	{


		public ReorderAttributesForClassificationResult()
		{
		}

		public ReorderAttributesForClassificationResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvReorderAttributesForClassificationResultStruct s = (nvReorderAttributesForClassificationResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvReorderAttributesForClassificationResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvReorderAttributesForClassificationResultStruct s;
			s = new nvReorderAttributesForClassificationResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Carries one flag for an attribute value.
	/// </summary>
	public class IsAttributeValueInUseResult : ResultBase
	{

		public bool inUse { get; set; }

		public IsAttributeValueInUseResult()
		{
		}

		public IsAttributeValueInUseResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvIsAttributeValueInUseResultStruct s = (nvIsAttributeValueInUseResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvIsAttributeValueInUseResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				// inUse is copied only on success, so after a failure it reads false, the same as
				// a real not-in-use answer. Check ErrorCode before trusting it.
				this.inUse = s.inUse;
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvIsAttributeValueInUseResultStruct s;
			s = new nvIsAttributeValueInUseResultStruct();
			s.inUse = this.inUse;
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// url is null unless ErrorCode is zero.
	/// </summary>
	public class ExportClassificationMatrixResult : ResultBase
	{

		public string url { get; set; }

		public ExportClassificationMatrixResult()
		{
		}

		public ExportClassificationMatrixResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvExportClassificationMatrixResultStruct s = (nvExportClassificationMatrixResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvExportClassificationMatrixResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				// The string is copied into a managed string by PtrToStructure, so it stays valid
				// after structPtr is freed.
				this.url = s.url;
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvExportClassificationMatrixResultStruct s;
			s = new nvExportClassificationMatrixResultStruct();
			s.url = this.url;
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Holds a ClassificationLayoutDto built from a nested block, following the same pattern as the
	/// other nested results.
	/// </summary>
	public class GetClassificationLayoutResult : ResultBase
	{

		public ClassificationLayoutDto classificationLayout { get; set; }

		public GetClassificationLayoutResult()
		{
		}

		public GetClassificationLayoutResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvGetClassificationLayoutResultStruct s = (nvGetClassificationLayoutResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvGetClassificationLayoutResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				// The layout DTO is created only on success. On failure classificationLayout stays
				// null.
				this.classificationLayout = new ClassificationLayoutDto(s.classificationLayout);
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvGetClassificationLayoutResultStruct s;
			s = new nvGetClassificationLayoutResultStruct();
			// classificationLayout must be set, or this call throws. Its block is allocated before
			// the outer block.
			s.classificationLayout = this.classificationLayout.AsStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Recovers the nested layout field and frees it before the outer block, keeping the
			// reverse of the AsStruct allocation order.
			nvGetClassificationLayoutResultStruct s = (nvGetClassificationLayoutResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetClassificationLayoutResultStruct));
			ClassificationLayoutDto.ReleaseStruct(s.classificationLayout);
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Header-only result, converted like MergeClassificationsResult.
	/// </summary>
	public class UpdateClassificationLayoutResult : ResultBase
	{


		public UpdateClassificationLayoutResult()
		{
		}

		public UpdateClassificationLayoutResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvUpdateClassificationLayoutResultStruct s = (nvUpdateClassificationLayoutResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvUpdateClassificationLayoutResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
		}

		internal override sealed IntPtr AsStruct()
		{
			nvUpdateClassificationLayoutResultStruct s;
			s = new nvUpdateClassificationLayoutResultStruct();
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			Marshal.FreeHGlobal(structPtr);
		}
	}

	/// <summary>
	/// Carries back one classification id, set only when ErrorCode is zero.
	/// </summary>
	public class ImportClassificationMatrixResult : ResultBase
	{

		public string classificationId { get; set; }

		public ImportClassificationMatrixResult()
		{
		}

		public ImportClassificationMatrixResult(IntPtr structPtr)
		{
			this.FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvImportClassificationMatrixResultStruct s = (nvImportClassificationMatrixResultStruct) Marshal.PtrToStructure(structPtr, typeof(nvImportClassificationMatrixResultStruct));
			this.ErrorCode = s.ErrorCode;
			this.Cancelled = s.Cancelled;
			this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
			this.RevisionId = s.RevisionId;
			if (this.Successful)
			{
				this.classificationId = s.classificationId;
			}
		}

		internal override sealed IntPtr AsStruct()
		{
			nvImportClassificationMatrixResultStruct s;
			s = new nvImportClassificationMatrixResultStruct();
			// The id is the only payload written. Header fields keep the struct's default values.
			s.classificationId = this.classificationId;
			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			Marshal.StructureToPtr(s, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// No nested block exists, so one FreeHGlobal releases everything AsStruct allocated.
			Marshal.FreeHGlobal(structPtr);
		}
	}
}
