using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
    /// Result for code on new node on server.
	/// </summary>
    public class CodeOnNewNodeResult : ResultBase
	{
        /// <summary>
        /// The Id of the node that was created and had coding applied.
        /// </summary>
        public string nodeId { get; set; }

		/// <summary>
		/// Default constructor. Use if this is a result you will be filling in.
		/// </summary>
		public CodeOnNewNodeResult() { }

		/// <summary>
		/// Constructor. Use if this is a result received from an NVivo Services API routine.
		/// </summary>
		public CodeOnNewNodeResult(IntPtr structPtr)
		{
			FromIntPtr(structPtr);
		}

		internal override sealed void FromIntPtr(IntPtr structPtr)
		{
			nvCodeOnNewNodeResultStruct dotNetStruct = (nvCodeOnNewNodeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvCodeOnNewNodeResultStruct));

			ErrorCode = dotNetStruct.ErrorCode;
			Cancelled = dotNetStruct.Cancelled;
			Undoable = dotNetStruct.Undoable;
			RequestId = dotNetStruct.RequestId;
			RevisionId = dotNetStruct.RevisionId;
            // Successful is checked after the status fields are set from this struct. On failure
            // nodeId is not read.
            if (Successful)
            {
                nodeId = dotNetStruct.nodeId;
			}
		}

		/// <summary>
		/// Only nodeId is marshalled; the status fields are left at defaults.
		/// </summary>
		internal override sealed IntPtr AsStruct()
		{
			nvCodeOnNewNodeResultStruct dotNetStruct = new nvCodeOnNewNodeResultStruct();

			dotNetStruct.nodeId = nodeId;

			IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dotNetStruct));
			// false because there are no previous contents to free.
			Marshal.StructureToPtr(dotNetStruct, structPtr, false);
			return structPtr;
		}

		internal static void ReleaseStruct(IntPtr structPtr)
		{
			// Valid only for the AllocHGlobal block from AsStruct.
			Marshal.FreeHGlobal(structPtr);
            return;
		}
    }
}
