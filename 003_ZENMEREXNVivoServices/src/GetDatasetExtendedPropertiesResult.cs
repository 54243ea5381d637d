/*
 * Converts dataset extended-property results between a native struct and managed fields, including
 * lists of column, sort and filter descriptions. FromIntPtr reads the struct and always copies the
 * status fields, but copies the payload only on success. AsStruct builds a new struct in unmanaged
 * memory from the managed fields. ReleaseStruct frees what AsStruct allocated: the nested arrays
 * first, then the struct block itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class GetDatasetExtendedPropertiesResult : ResultBase
    {
        public ulong size { get; set; }

        public int rowCount { get; set; }

        public List<DatasetColumnDto> datasetColumns { get; set; }

        public List<ColumnSortDto> datasetColumnSorts { get; set; }

        public List<ColumnFilterDto> datasetColumnFilters { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GetDatasetExtendedPropertiesResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public GetDatasetExtendedPropertiesResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        /// <summary>
        /// Creates an object from an unmanaged code structure
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            //pinvoke struct
            nvGetDatasetExtendedPropertiesResultStruct s = (nvGetDatasetExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDatasetExtendedPropertiesResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // Payload fields are copied only when Successful holds; otherwise size, rowCount and
            // the three lists keep their earlier values, which are zero or null for an object
            // built by the pointer constructor.
            if (Successful)
            {
                this.size = s.size;
                this.rowCount = s.rowCount;
                this.datasetColumns = Conversions.ListFromDatasetColumnArray(s.datasetColumns);
                this.datasetColumnSorts = Conversions.ListFromColumnSortArray(s.datasetColumnSorts);
                this.datasetColumnFilters = Conversions.ListFromColumnFilterArray(s.datasetColumnFilters);
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetDatasetExtendedPropertiesResultStruct s = new nvGetDatasetExtendedPropertiesResultStruct();
            s.size = this.size;
            s.rowCount = this.rowCount;
            // Each list becomes a native array through Conversions; these arrays belong to the
            // returned block and are freed only through ReleaseStruct.
            s.datasetColumns = Conversions.DatasetColumnArrayFromDatasetColumnList(this.datasetColumns);
            s.datasetColumnSorts = Conversions.ColumnSortArrayFromColumnSortList(this.datasetColumnSorts);
            s.datasetColumnFilters = Conversions.ColumnFilterArrayFromColumnFilterList(this.datasetColumnFilters);
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the freshly allocated memory holds no earlier structure
            // to free.
            Marshal.StructureToPtr(s, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static function to release the resources held in an unmanaged structure by calling FreeHGlobal
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            // The struct is read back first so the nested array handles can still be reached;
            // freeing the block before this would lose them.
            nvGetDatasetExtendedPropertiesResultStruct s = (nvGetDatasetExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDatasetExtendedPropertiesResultStruct));
            Conversions.ReleaseDatasetColumnArray(s.datasetColumns);
            Conversions.ReleaseColumnSortArray(s.datasetColumnSorts);
            Conversions.ReleaseColumnFilterArray(s.datasetColumnFilters);
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
