/*
 * Managed classes that copy classification, framework matrix, attribute, dataset column and
 * auto-code settings between .NET objects and native structures. To read, a class's IntPtr
 * constructor calls FromIntPtr, which uses Marshal.PtrToStructure and copies the struct's fields
 * into properties. To write, AsStruct fills a new struct, builds any nested parts first through
 * child DTOs or Conversions helpers, copies the result into a fresh AllocHGlobal block and returns
 * that pointer. The caller owns that pointer until it passes it to the same class's static
 * ReleaseStruct. For nested structs, ReleaseStruct reads the block back to find the child pointers
 * and frees them before the outer block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Flat DTO whose native struct holds only three strings, so its ReleaseStruct needs no nested
    /// release step.
    /// </summary>
    public class ClassificationPropertiesDto : SlayerDtoBase
    {
        public string name {get; set;}
        public string description {get; set;}
        public string bibliographicalId {get; set;}

        /// <summary>
        /// Leaves every property at its default (null strings and lists, zero numbers, false
        /// flags), for building a DTO in managed code before calling AsStruct.
        /// </summary>
        public ClassificationPropertiesDto() { }

        /// <summary>
        /// Copies from memory the caller still owns; nothing here frees structPtr, so the caller
        /// remains responsible for it after construction.
        /// </summary>
        public ClassificationPropertiesDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        /// <summary>
        /// PtrToStructure builds a new managed instance from the native bytes, so later changes to
        /// that native memory do not reach these properties.
        /// </summary>
        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvClassificationProperties iStruct = (nvClassificationProperties)Marshal.PtrToStructure(structPtr, typeof(nvClassificationProperties));
            name = iStruct.name;
            description = iStruct.description;
            bibliographicalId = iStruct.bibliographicalId;
        }

        /// <summary>
        /// Returns a newly allocated block that the caller owns and must pass exactly once to this
        /// class's ReleaseStruct.
        /// </summary>
        internal override sealed IntPtr AsStruct()
        {
            nvClassificationProperties iStruct = new nvClassificationProperties();

            iStruct.name = name;
            iStruct.description = description;
            iStruct.bibliographicalId = bibliographicalId;

            // Marshal.SizeOf measures the unmanaged layout, which can differ from the managed
            // size, so the block fits exactly what StructureToPtr writes.
            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            // fDeleteOld is false because the block is freshly allocated and holds no earlier
            // structure; passing true would treat uninitialised bytes as fields to free.
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Pass only a pointer returned by this class's AsStruct, and only once, since FreeHGlobal
        /// releases the whole block.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ClassificationPropertiesDto

    /// <summary>
    /// Entry in ClassificationLayoutDto's rows and columns lists; guid, orderId, hidden and size
    /// are copied field for field in both directions, with no checks on orderId or size.
    /// </summary>
    public class ClassificationLayoutItemDto : SlayerDtoBase
    {
        public string guid {get; set;}
        public int orderId {get; set;}
        public bool hidden {get; set;}
        public int size {get; set;}

        public ClassificationLayoutItemDto() { }

        public ClassificationLayoutItemDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvClassificationLayoutItem iStruct = (nvClassificationLayoutItem)Marshal.PtrToStructure(structPtr, typeof(nvClassificationLayoutItem));
            guid = iStruct.guid;
            orderId = iStruct.orderId;
            hidden = iStruct.hidden;
            size = iStruct.size;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvClassificationLayoutItem iStruct = new nvClassificationLayoutItem();

            iStruct.guid = guid;
            iStruct.orderId = orderId;
            iStruct.hidden = hidden;
            iStruct.size = size;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ClassificationLayoutItemDto

    /// <summary>
    /// Classification grid layout: scalar display settings plus rows and columns lists, which are
    /// the only parts needing nested native memory.
    /// </summary>
    public class ClassificationLayoutDto : SlayerDtoBase
    {
        public int recordHeaderWidth {get; set;}
        public bool showRowIds {get; set;}
        public bool showColumnIds {get; set;}
        public bool transposed {get; set;}
        public int nameSource {get; set;}
        public bool rowsUserOrdered {get; set;}
        public bool columnsUserOrdered {get; set;}
        /// <summary>
        /// Copied without being checked against the number of columns, so an out-of-range index
        /// passes through unchanged.
        /// </summary>
        public int sortedColumnIndex {get; set;}
        public bool sortedColumnAscending {get; set;}

        public List<ClassificationLayoutItemDto> rows {get; set;}
        public List<ClassificationLayoutItemDto> columns {get; set;}

        public ClassificationLayoutDto() { }

        public ClassificationLayoutDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        /// <summary>
        /// Scalars are copied first; then each native item array becomes a new list through
        /// Conversions, with rows and columns converted independently.
        /// </summary>
        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvClassificationLayout iStruct = (nvClassificationLayout)Marshal.PtrToStructure(structPtr, typeof(nvClassificationLayout));
            recordHeaderWidth = iStruct.recordHeaderWidth;
            showRowIds = iStruct.showRowIds;
            showColumnIds = iStruct.showColumnIds;
            transposed = iStruct.transposed;
            nameSource = iStruct.nameSource;
            rowsUserOrdered = iStruct.rowsUserOrdered;
            columnsUserOrdered = iStruct.columnsUserOrdered;
            sortedColumnIndex = iStruct.sortedColumnIndex;
            sortedColumnAscending = iStruct.sortedColumnAscending;

            rows = Conversions.ListFromClassificationLayoutItemArray(iStruct.rows);
            columns = Conversions.ListFromClassificationLayoutItemArray(iStruct.columns);
        }

        /// <summary>
        /// The item arrays Conversions builds here become part of the returned block's contents and
        /// are released by this class's ReleaseStruct, not separately.
        /// </summary>
        internal override sealed IntPtr AsStruct()
        {
            nvClassificationLayout iStruct = new nvClassificationLayout();

            iStruct.recordHeaderWidth = recordHeaderWidth;
            iStruct.showRowIds = showRowIds;
            iStruct.showColumnIds = showColumnIds;
            iStruct.transposed = transposed;
            iStruct.nameSource = nameSource;
            iStruct.rowsUserOrdered = rowsUserOrdered;
            iStruct.columnsUserOrdered = columnsUserOrdered;
            iStruct.sortedColumnIndex = sortedColumnIndex;
            iStruct.sortedColumnAscending = sortedColumnAscending;

            // The arrays are built before the outer block is allocated, so the struct that
            // StructureToPtr copies already carries their pointers.
            iStruct.rows = Conversions.ClassificationLayoutItemArrayFromClassificationLayoutItemList(rows);
            iStruct.columns = Conversions.ClassificationLayoutItemArrayFromClassificationLayoutItemList(columns);

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Reads the struct back from the block to recover the rows and columns pointers stored by
        /// AsStruct, and releases those arrays before freeing the block itself; freeing the block
        /// first would leave those pointers unreadable.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvClassificationLayout iStruct = (nvClassificationLayout)Marshal.PtrToStructure(structPtr, typeof(nvClassificationLayout));

            Conversions.ReleaseClassificationLayoutItemArray(iStruct.rows);
            Conversions.ReleaseClassificationLayoutItemArray(iStruct.columns);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ClassificationLayoutDto

    /// <summary>
    /// Entry in FrameworkMatrixLayoutDto's rows and columns lists; it has the same guid, orderId
    /// and size shape as the classification item but no hidden flag.
    /// </summary>
    public class FrameworkMatrixLayoutItemDto : SlayerDtoBase
    {
        public string guid {get; set;}
        public int orderId {get; set;}
        public int size {get; set;}

        public FrameworkMatrixLayoutItemDto() { }

        public FrameworkMatrixLayoutItemDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvFrameworkMatrixLayoutItem iStruct = (nvFrameworkMatrixLayoutItem)Marshal.PtrToStructure(structPtr, typeof(nvFrameworkMatrixLayoutItem));
            guid = iStruct.guid;
            orderId = iStruct.orderId;
            size = iStruct.size;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvFrameworkMatrixLayoutItem iStruct = new nvFrameworkMatrixLayoutItem();

            iStruct.guid = guid;
            iStruct.orderId = orderId;
            iStruct.size = size;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class FrameworkMatrixLayoutItemDto

    /// <summary>
    /// Page settings nested inside FrameworkMatrixLayoutDto; rawKind, landscape and the four
    /// margins pass through unchanged, with no unit conversion or range checks.
    /// </summary>
    public class FrameworkMatrixLayoutPageSettingsDto : SlayerDtoBase
    {
        public int rawKind {get; set;}
        public bool landscape {get; set;}
        public int leftMargin {get; set;}
        public int rightMargin {get; set;}
        public int topMargin {get; set;}
        public int bottomMargin {get; set;}

        public FrameworkMatrixLayoutPageSettingsDto() { }

        public FrameworkMatrixLayoutPageSettingsDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvFrameworkMatrixLayoutPageSettings iStruct = (nvFrameworkMatrixLayoutPageSettings)Marshal.PtrToStructure(structPtr, typeof(nvFrameworkMatrixLayoutPageSettings));
            rawKind = iStruct.rawKind;
            landscape = iStruct.landscape;
            leftMargin = iStruct.leftMargin;
            rightMargin = iStruct.rightMargin;
            topMargin = iStruct.topMargin;
            bottomMargin = iStruct.bottomMargin;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvFrameworkMatrixLayoutPageSettings iStruct = new nvFrameworkMatrixLayoutPageSettings();

            iStruct.rawKind = rawKind;
            iStruct.landscape = landscape;
            iStruct.leftMargin = leftMargin;
            iStruct.rightMargin = rightMargin;
            iStruct.topMargin = topMargin;
            iStruct.bottomMargin = bottomMargin;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Also called by FrameworkMatrixLayoutDto.ReleaseStruct for the pageSettings pointer that
        /// the layout's AsStruct created.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class FrameworkMatrixLayoutPageSettingsDto

    /// <summary>
    /// Framework matrix layout combining row and column item lists, a row header width, attribute
    /// guid strings and page settings held natively as a pointer to a separate block.
    /// </summary>
    public class FrameworkMatrixLayoutDto : SlayerDtoBase
    {
        public List<FrameworkMatrixLayoutItemDto> rows {get; set;}
        public List<FrameworkMatrixLayoutItemDto> columns {get; set;}
        public int rowHeaderWidth {get; set;}
        /// <summary>
        /// Kept as plain strings; AsStruct turns them into a native string array through
        /// Conversions, and ReleaseStruct frees it with ReleaseStringArray.
        /// </summary>
        public List<string> attributeGuids {get; set;}
        public FrameworkMatrixLayoutPageSettingsDto pageSettings { get; set; }

        public FrameworkMatrixLayoutDto() { }

        public FrameworkMatrixLayoutDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        /// <summary>
        /// The page settings pointer stored in the native struct is read through the page settings
        /// DTO's constructor, giving a separate managed object.
        /// </summary>
        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvFrameworkMatrixLayout iStruct = (nvFrameworkMatrixLayout)Marshal.PtrToStructure(structPtr, typeof(nvFrameworkMatrixLayout));
            rows = Conversions.ListFromFrameworkMatrixLayoutItemArray(iStruct.rows);
            columns = Conversions.ListFromFrameworkMatrixLayoutItemArray(iStruct.columns);
            rowHeaderWidth = iStruct.rowHeaderWidth;
            attributeGuids = Conversions.ListFromStringArray(iStruct.attributeGuids);
            pageSettings = new FrameworkMatrixLayoutPageSettingsDto(iStruct.pageSettings);
        }

        /// <summary>
        /// Builds the item arrays and the guid array before the page settings block; all of their
        /// pointers end up in the outer struct.
        /// </summary>
        internal override sealed IntPtr AsStruct()
        {
            nvFrameworkMatrixLayout iStruct = new nvFrameworkMatrixLayout();

            iStruct.rows = Conversions.FrameworkMatrixLayoutItemArrayFromFrameworkMatrixLayoutItemList(rows);
            iStruct.columns = Conversions.FrameworkMatrixLayoutItemArrayFromFrameworkMatrixLayoutItemList(columns);
            iStruct.rowHeaderWidth = rowHeaderWidth;
            iStruct.attributeGuids = Conversions.StringArrayFromStringList(attributeGuids);
            // pageSettings must be non-null, because its AsStruct is called directly. It gets its
            // own AllocHGlobal block, and its pointer is stored in the parent, so this class's
            // ReleaseStruct frees both.
            iStruct.pageSettings = pageSettings.AsStruct();

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Frees every child recorded in the outer struct, meaning both item arrays, the guid array
        /// and the page settings block, and only then the outer block, because the child pointers
        /// are read from it.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvFrameworkMatrixLayout iStruct = (nvFrameworkMatrixLayout)Marshal.PtrToStructure(structPtr, typeof(nvFrameworkMatrixLayout));

            Conversions.ReleaseFrameworkMatrixLayoutItemArray(iStruct.rows);
            Conversions.ReleaseFrameworkMatrixLayoutItemArray(iStruct.columns);
            Conversions.ReleaseStringArray(iStruct.attributeGuids);

            // Delegates to the page settings class so that block is freed with FreeHGlobal, the
            // counterpart of the AllocHGlobal that created it.
            FrameworkMatrixLayoutPageSettingsDto.ReleaseStruct(iStruct.pageSettings);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class FrameworkMatrixLayoutDto

    /// <summary>
    /// Attribute with general item properties, a data type code, decimal places, a bibliographical
    /// id and its values; properties and attributeValues are the nested native parts.
    /// </summary>
    public class AttributeDto : SlayerDtoBase
    {
        public ItemGeneralPropertiesDto properties { get; set; }
        public int dataType {get; set;}
        public int numberOfDecimalPlaces {get; set;}
        public string bibliographicalId {get; set;}
        public List<AttributeValueDto> attributeValues {get; set;}

        public AttributeDto() { }

        public AttributeDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        /// <summary>
        /// dataType and numberOfDecimalPlaces are copied as plain ints; nothing here ties the
        /// decimal count to the data type.
        /// </summary>
        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvAttribute iStruct = (nvAttribute)Marshal.PtrToStructure(structPtr, typeof(nvAttribute));
            properties = new ItemGeneralPropertiesDto(iStruct.properties);
            dataType = iStruct.dataType;
            numberOfDecimalPlaces = iStruct.numberOfDecimalPlaces;
            bibliographicalId = iStruct.bibliographicalId;
            attributeValues = Conversions.ListFromAttributeValueArray(iStruct.attributeValues);
        }

        internal override sealed IntPtr AsStruct()
        {
            nvAttribute iStruct = new nvAttribute();

            // properties must be non-null, or this first statement throws NullReferenceException
            // before any native memory is allocated; the pointer it returns is later freed by
            // ItemGeneralPropertiesDto.ReleaseStruct.
            iStruct.properties = properties.AsStruct();
            iStruct.dataType = dataType;
            iStruct.numberOfDecimalPlaces = numberOfDecimalPlaces;
            iStruct.bibliographicalId = bibliographicalId;
            iStruct.attributeValues = Conversions.AttributeValueArrayFromAttributeValueList(attributeValues);

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// The nested properties block and the value array are freed before the outer block, since
        /// their pointers are read from it.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvAttribute iStruct = (nvAttribute)Marshal.PtrToStructure(structPtr, typeof(nvAttribute));

            ItemGeneralPropertiesDto.ReleaseStruct(iStruct.properties);
            Conversions.ReleaseAttributeValueArray(iStruct.attributeValues);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class AttributeDto

    /// <summary>
    /// Pairs one classification business object with the list of business objects for its
    /// attributes.
    /// </summary>
    public class ClassificationFolderContentDto : SlayerDtoBase
    {
        public BusinessObjectDto classificationObject { get; set; }
        public List<BusinessObjectDto> classificationAttributes { get; set; }

        public ClassificationFolderContentDto() { }

        public ClassificationFolderContentDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvClassificationFolderContent iStruct = (nvClassificationFolderContent)Marshal.PtrToStructure(structPtr, typeof(nvClassificationFolderContent));
            // The single object is read through BusinessObjectDto's pointer constructor, while the
            // attribute list goes through a Conversions helper.
            classificationObject = new BusinessObjectDto(iStruct.classificationObject);
            classificationAttributes = Conversions.ListFromBusinessObjectArray(iStruct.classificationAttributes);
        }

        internal override sealed IntPtr AsStruct()
        {
            nvClassificationFolderContent iStruct = new nvClassificationFolderContent();

            // classificationObject must be set, or this throws NullReferenceException before the
            // attribute array or the outer block is allocated.
            iStruct.classificationObject = classificationObject.AsStruct();
            iStruct.classificationAttributes = Conversions.BusinessObjectArrayFromBusinessObjectList(classificationAttributes);

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Releases the object block through BusinessObjectDto and the attribute array through
        /// Conversions, then frees the outer block.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvClassificationFolderContent iStruct = (nvClassificationFolderContent)Marshal.PtrToStructure(structPtr, typeof(nvClassificationFolderContent));

            BusinessObjectDto.ReleaseStruct(iStruct.classificationObject);
            Conversions.ReleaseBusinessObjectArray(iStruct.classificationAttributes);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ClassificationFolderContentDto

    /// <summary>
    /// Settings for one dataset column: type code, decimal places, display name, index, display
    /// order, visibility and width.
    /// </summary>
    public class DatasetColumnDto : SlayerDtoBase
    {
        public int dataType {get; set;}
        public int numberOfDecimalPlaces {get; set;}
        public string displayName {get; set;}
        /// <summary>
        /// columnIndex and displayOrder are separate ints copied independently; nothing here keeps
        /// them consistent with each other.
        /// </summary>
        public int columnIndex {get; set;}
        public int displayOrder {get; set;}
        public bool visible {get; set;}
        public int columnWidth {get; set;}

        public DatasetColumnDto() { }

        public DatasetColumnDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvDatasetColumn iStruct = (nvDatasetColumn)Marshal.PtrToStructure(structPtr, typeof(nvDatasetColumn));
            dataType = iStruct.dataType;
            numberOfDecimalPlaces = iStruct.numberOfDecimalPlaces;
            displayName = iStruct.displayName;
            columnIndex = iStruct.columnIndex;
            displayOrder = iStruct.displayOrder;
            visible = iStruct.visible;
            columnWidth = iStruct.columnWidth;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvDatasetColumn iStruct = new nvDatasetColumn();

            iStruct.dataType = dataType;
            iStruct.numberOfDecimalPlaces = numberOfDecimalPlaces;
            iStruct.displayName = displayName;
            iStruct.columnIndex = columnIndex;
            iStruct.displayOrder = displayOrder;
            iStruct.visible = visible;
            iStruct.columnWidth = columnWidth;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Also used by ImportDatasetColumnDto.ReleaseStruct for its nested base column block.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class DatasetColumnDto

    /// <summary>
    /// Adds import parsing values, icuDateTimeFormat and decimalSeparator, to a dataset column. The
    /// base column is held as a nested native block, not through inheritance.
    /// </summary>
    public class ImportDatasetColumnDto : SlayerDtoBase
    {
        public DatasetColumnDto baseDatasetColumn {get; set;}
        public string icuDateTimeFormat {get; set;}
        public string decimalSeparator {get; set;}

        public ImportDatasetColumnDto() { }

        public ImportDatasetColumnDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvImportDatasetColumn iStruct = (nvImportDatasetColumn)Marshal.PtrToStructure(structPtr, typeof(nvImportDatasetColumn));
            baseDatasetColumn = new DatasetColumnDto(iStruct.baseDatasetColumn);
            icuDateTimeFormat = iStruct.icuDateTimeFormat;
            decimalSeparator = iStruct.decimalSeparator;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvImportDatasetColumn iStruct = new nvImportDatasetColumn();

            // baseDatasetColumn must be set. Its block is allocated first and its pointer stored
            // in this struct.
            iStruct.baseDatasetColumn = baseDatasetColumn.AsStruct();
            iStruct.icuDateTimeFormat = icuDateTimeFormat;
            iStruct.decimalSeparator = decimalSeparator;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Frees the base column block whose pointer is read back from this struct, then the outer
        /// block.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvImportDatasetColumn iStruct = (nvImportDatasetColumn)Marshal.PtrToStructure(structPtr, typeof(nvImportDatasetColumn));

            DatasetColumnDto.ReleaseStruct(iStruct.baseDatasetColumn);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ImportDatasetColumnDto

    /// <summary>
    /// One sort entry, a column index plus direction, used as an element of
    /// DatasetColumnSettingDto.columnSorts.
    /// </summary>
    public class ColumnSortDto : SlayerDtoBase
    {
        public int columnIndex {get; set;}
        public bool ascending {get; set;}

        public ColumnSortDto() { }

        public ColumnSortDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvColumnSort iStruct = (nvColumnSort)Marshal.PtrToStructure(structPtr, typeof(nvColumnSort));
            columnIndex = iStruct.columnIndex;
            ascending = iStruct.ascending;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvColumnSort iStruct = new nvColumnSort();

            iStruct.columnIndex = columnIndex;
            iStruct.ascending = ascending;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ColumnSortDto

    /// <summary>
    /// Filter on one column with two condition sets, each an operator code, a compareToColumn flag
    /// and a compareValue string, plus a hideRows flag.
    /// </summary>
    public class ColumnFilterDto : SlayerDtoBase
    {
        /// <summary>
        /// Index of the filtered column, copied without validation.
        /// </summary>
        public int columnIndex {get; set;}
        public int operator1 {get; set;}
        public bool compareToColumn1 {get; set;}
        public string compareValue1 {get; set;}
        public int operator2 {get; set;}
        public bool compareToColumn2 {get; set;}
        public string compareValue2 {get; set;}
        public bool hideRows {get; set;}

        public ColumnFilterDto() { }

        public ColumnFilterDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        /// <summary>
        /// Both condition sets are copied in full on every call; this class never inspects the
        /// operator codes.
        /// </summary>
        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvColumnFilter iStruct = (nvColumnFilter)Marshal.PtrToStructure(structPtr, typeof(nvColumnFilter));
            columnIndex = iStruct.columnIndex;
            operator1 = iStruct.operator1;
            compareToColumn1 = iStruct.compareToColumn1;
            compareValue1 = iStruct.compareValue1;
            operator2 = iStruct.operator2;
            compareToColumn2 = iStruct.compareToColumn2;
            compareValue2 = iStruct.compareValue2;
            hideRows = iStruct.hideRows;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvColumnFilter iStruct = new nvColumnFilter();

            iStruct.columnIndex = columnIndex;
            iStruct.operator1 = operator1;
            iStruct.compareToColumn1 = compareToColumn1;
            iStruct.compareValue1 = compareValue1;
            iStruct.operator2 = operator2;
            iStruct.compareToColumn2 = compareToColumn2;
            iStruct.compareValue2 = compareValue2;
            iStruct.hideRows = hideRows;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ColumnFilterDto

    /// <summary>
    /// Groups a dataset's column displays, sorts and filters as three independent lists, each
    /// converted to and from its own native array by Conversions.
    /// </summary>
    public class DatasetColumnSettingDto : SlayerDtoBase
    {
        public List<DatasetColumnDto> columnDisplays { get; set; }
        public List<ColumnSortDto> columnSorts { get; set; }
        public List<ColumnFilterDto> columnFilters { get; set; }

        public DatasetColumnSettingDto() { }

        public DatasetColumnSettingDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvDatasetColumnSetting iStruct = (nvDatasetColumnSetting)Marshal.PtrToStructure(structPtr, typeof(nvDatasetColumnSetting));
            columnDisplays = Conversions.ListFromDatasetColumnArray(iStruct.columnDisplays);
            columnSorts = Conversions.ListFromColumnSortArray(iStruct.columnSorts);
            columnFilters = Conversions.ListFromColumnFilterArray(iStruct.columnFilters);
        }

        internal override sealed IntPtr AsStruct()
        {
            nvDatasetColumnSetting iStruct = new nvDatasetColumnSetting();

            // The three arrays are built before the outer allocation, and their pointers reach the
            // block through StructureToPtr.
            iStruct.columnDisplays = Conversions.DatasetColumnArrayFromDatasetColumnList(columnDisplays);
            iStruct.columnSorts = Conversions.ColumnSortArrayFromColumnSortList(columnSorts);
            iStruct.columnFilters = Conversions.ColumnFilterArrayFromColumnFilterList(columnFilters);

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Releases the three arrays with the matching Conversions helpers before freeing the block
        /// that holds their pointers.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvDatasetColumnSetting iStruct = (nvDatasetColumnSetting)Marshal.PtrToStructure(structPtr, typeof(nvDatasetColumnSetting));

            Conversions.ReleaseDatasetColumnArray(iStruct.columnDisplays);
            Conversions.ReleaseColumnSortArray(iStruct.columnSorts);
            Conversions.ReleaseColumnFilterArray(iStruct.columnFilters);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class DatasetColumnSettingDto

    /// <summary>
    /// Group definition for one column: a label with start and end values held as strings, so no
    /// numeric or date parsing happens here and the range is not checked.
    /// </summary>
    public class ColumnGroupDto : SlayerDtoBase
    {
        public int columnIndex {get; set;}
        public string groupLabel {get; set;}
        public string startValue {get; set;}
        public string endValue {get; set;}

        public ColumnGroupDto() { }

        public ColumnGroupDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvColumnGroup iStruct = (nvColumnGroup)Marshal.PtrToStructure(structPtr, typeof(nvColumnGroup));
            columnIndex = iStruct.columnIndex;
            groupLabel = iStruct.groupLabel;
            startValue = iStruct.startValue;
            endValue = iStruct.endValue;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvColumnGroup iStruct = new nvColumnGroup();

            iStruct.columnIndex = columnIndex;
            iStruct.groupLabel = groupLabel;
            iStruct.startValue = startValue;
            iStruct.endValue = endValue;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ColumnGroupDto

    /// <summary>
    /// Links a dataset id string to a list of ColumnFilterDto, converted with the same Conversions
    /// array helpers as DatasetColumnSettingDto.columnFilters.
    /// </summary>
    public class DatasetAutoCodeColumnFilterDto : SlayerDtoBase
    {
        public string datasetId { get; set; }
        public List<ColumnFilterDto> columnFilters { get; set; }

        public DatasetAutoCodeColumnFilterDto() { }

        public DatasetAutoCodeColumnFilterDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvDatasetAutoCodeColumnFilter iStruct = (nvDatasetAutoCodeColumnFilter)Marshal.PtrToStructure(structPtr, typeof(nvDatasetAutoCodeColumnFilter));
            datasetId = iStruct.datasetId;
            columnFilters = Conversions.ListFromColumnFilterArray(iStruct.columnFilters);
        }

        internal override sealed IntPtr AsStruct()
        {
            nvDatasetAutoCodeColumnFilter iStruct = new nvDatasetAutoCodeColumnFilter();

            iStruct.datasetId = datasetId;
            iStruct.columnFilters = Conversions.ColumnFilterArrayFromColumnFilterList(columnFilters);

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Reads the filter array pointer back from the block, frees that array, then frees the
        /// block.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            nvDatasetAutoCodeColumnFilter iStruct = (nvDatasetAutoCodeColumnFilter)Marshal.PtrToStructure(structPtr, typeof(nvDatasetAutoCodeColumnFilter));

            Conversions.ReleaseColumnFilterArray(iStruct.columnFilters);

            Marshal.FreeHGlobal(structPtr);
        }

    };  // class DatasetAutoCodeColumnFilterDto

    /// <summary>
    /// Holds a locationType code along with both an existing root location id and a name for a root
    /// to be created. Both strings are copied whatever the code is, so this class does not choose
    /// which one applies.
    /// </summary>
    public class AutoCodeLocationSettingDto : SlayerDtoBase
    {
        public int locationType {get; set;}
        public string existingRootLocationId {get; set;}
        public string tobeCreatedRootLocationName {get; set;}

        public AutoCodeLocationSettingDto() { }

        public AutoCodeLocationSettingDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvAutoCodeLocationSetting iStruct = (nvAutoCodeLocationSetting)Marshal.PtrToStructure(structPtr, typeof(nvAutoCodeLocationSetting));
            locationType = iStruct.locationType;
            existingRootLocationId = iStruct.existingRootLocationId;
            tobeCreatedRootLocationName = iStruct.tobeCreatedRootLocationName;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvAutoCodeLocationSetting iStruct = new nvAutoCodeLocationSetting();

            iStruct.locationType = locationType;
            iStruct.existingRootLocationId = existingRootLocationId;
            iStruct.tobeCreatedRootLocationName = tobeCreatedRootLocationName;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class AutoCodeLocationSettingDto

    /// <summary>
    /// Three int settings, contentType, contextType and spreadCount, copied as they are;
    /// spreadCount has no range check, so zero or negative values pass through unchanged.
    /// </summary>
    public class ReachOptionDto : SlayerDtoBase
    {
        public int contentType {get; set;}
        public int contextType {get; set;}
        public int spreadCount {get; set;}

        public ReachOptionDto() { }

        public ReachOptionDto(IntPtr structPtr)
        {
			FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvReachOption iStruct = (nvReachOption)Marshal.PtrToStructure(structPtr, typeof(nvReachOption));
            contentType = iStruct.contentType;
            contextType = iStruct.contextType;
            spreadCount = iStruct.spreadCount;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvReachOption iStruct = new nvReachOption();

            iStruct.contentType = contentType;
            iStruct.contextType = contextType;
            iStruct.spreadCount = spreadCount;

            IntPtr oStruct = Marshal.AllocHGlobal(Marshal.SizeOf(iStruct));
            Marshal.StructureToPtr(iStruct, oStruct, false);
            return oStruct;
        }

        /// <summary>
        /// Flat struct, so freeing the outer block is the whole release.
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }

    };  // class ReachOptionDto
}   // namespace ZENMEREX.NVivo.Services
