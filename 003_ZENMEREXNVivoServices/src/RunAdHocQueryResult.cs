/*
 * Carries the outcome of an ad hoc query run across interop: a result node string plus two lists
 * of word frequency output. FromIntPtr copies the status fields and, on success, converts both
 * nested arrays into managed lists through Conversions. AsStruct builds those arrays and a new
 * HGlobal block. ReleaseStruct reads the block back, releases both nested arrays, then frees the
 * block, so it must get exactly the pointer AsStruct returned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class RunAdHocQueryResult : ResultBase
    {
        public string resultNode { get; set; }
        public List<WordFrequencyCountDto> wordFrequencyCounts { get; set; }
        public List<BusinessObjectLiteDto> wordFrequencyRegistrationScopeItems { get; set; }

        public RunAdHocQueryResult() : base() { }
        public RunAdHocQueryResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvRunAdHocQueryResultStruct resultStruct = (nvRunAdHocQueryResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvRunAdHocQueryResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // All three payload properties are set together or not at all; after a failed run they
            // stay null on a new instance.
            if (Successful)
            {
                this.resultNode = resultStruct.resultNode;
                this.wordFrequencyCounts = Conversions.ListFromWordFrequencyCountArray(resultStruct.wordFrequencyCounts);
                this.wordFrequencyRegistrationScopeItems = Conversions.ListFromBusinessObjectLiteArray(resultStruct.wordFrequencyRegistrationScopeItems);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvRunAdHocQueryResultStruct resultStruct = new nvRunAdHocQueryResultStruct();

            resultStruct.resultNode = this.resultNode;
            // Each Conversions call allocates a separate nested array that the returned block
            // points to.
            resultStruct.wordFrequencyCounts = Conversions.WordFrequencyCountArrayFromWordFrequencyCountList(this.wordFrequencyCounts);
            resultStruct.wordFrequencyRegistrationScopeItems = Conversions.BusinessObjectLiteArrayFromBusinessObjectLiteList(this.wordFrequencyRegistrationScopeItems);

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {
            nvRunAdHocQueryResultStruct resultStruct = (nvRunAdHocQueryResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvRunAdHocQueryResultStruct));

            // Both arrays are released while the block is still valid, since their pointers were
            // just read from it.
            Conversions.ReleaseWordFrequencyCountArray(resultStruct.wordFrequencyCounts);
            Conversions.ReleaseBusinessObjectLiteArray(resultStruct.wordFrequencyRegistrationScopeItems);
            
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
