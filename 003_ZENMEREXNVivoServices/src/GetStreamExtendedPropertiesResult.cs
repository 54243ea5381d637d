using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Managed form of a stream's extended properties: path, size, checksum, current time, region
    /// and transcript settings.
    /// </summary>
    public class GetStreamExtendedPropertiesResult : ResultBase
    {
        public string filePath { get; set; }

        public ulong size { get; set; }

        public long checksum { get; set; }

        public int currentTime { get; set; }

        public string compoundSourceRegion { get; set; }

        public string hiddenTranscriptProperties { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GetStreamExtendedPropertiesResult()
        {
        }

        /// <summary>
        /// Constructs an object from an unmanaged code structure
        /// </summary>
        public GetStreamExtendedPropertiesResult(IntPtr structPtr)
        {
            // The caller keeps ownership of structPtr. This constructor only reads through it and
            // never frees it.
            FromIntPtr(structPtr);
        }

        /// <summary>
        /// Creates an object from an unmanaged code structure
        /// </summary>
        internal sealed override void FromIntPtr(IntPtr structPtr)
        {
            //pinvoke struct
            nvGetStreamExtendedPropertiesResultStruct s = (nvGetStreamExtendedPropertiesResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetStreamExtendedPropertiesResultStruct));
            //unwrap
            this.ErrorCode = s.ErrorCode;
            this.Cancelled = s.Cancelled;
            this.Undoable = s.Undoable;
			this.RequestId = s.RequestId;
            this.RevisionId = s.RevisionId;
            // All six payload fields are copied together, and only when Successful holds. On
            // failure the numeric fields stay 0 and the strings stay null on a newly built object.
            if (Successful)
            {
                this.filePath = s.filePath;
                this.size = s.size;
                this.checksum = s.checksum;
                this.currentTime = s.currentTime;
                this.compoundSourceRegion = s.compoundSourceRegion;
                this.hiddenTranscriptProperties = s.hiddenTranscriptProperties;
            }
        }

        /// <summary>
        /// Organises the data contained in this object into an unmanaged code structure
        /// </summary>
        internal sealed override IntPtr AsStruct()
        {
            nvGetStreamExtendedPropertiesResultStruct s = new nvGetStreamExtendedPropertiesResultStruct();
            s.filePath = this.filePath;
            s.size = this.size;
            s.checksum = this.checksum;
            s.currentTime = this.currentTime;
            s.compoundSourceRegion = this.compoundSourceRegion;
            s.hiddenTranscriptProperties = this.hiddenTranscriptProperties;
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release. The status fields are not written and keep their defaults.
            Marshal.StructureToPtr(s, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static function to release the resources held in an unmanaged structure by calling FreeHGlobal
        /// </summary>
        internal static void ReleaseStruct(IntPtr structPtr)
        {
            // Call once for each pointer returned by AsStruct.
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
