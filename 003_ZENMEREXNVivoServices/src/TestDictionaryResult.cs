/*
 * Marshals a reply whose output is a string-keyed dictionary of objects, moving it between a
 * native struct and managed properties. FromIntPtr fills the shared status fields and, on success,
 * rebuilds sameDictionary through Conversions.CStructToDictionary. AsStruct converts the
 * dictionary back with Conversions.DictionaryToCStruct before writing the struct to unmanaged
 * memory, which ReleaseStruct frees.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class TestDictionaryResult : ResultBase
    {
        #region Output Parameters

        public Dictionary<String, Object> sameDictionary { get; set; }

        #endregion

        public TestDictionaryResult()
        {
        }

        public TestDictionaryResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvTestDictionaryResultStruct theStruct = (nvTestDictionaryResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvTestDictionaryResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            if (Successful)
            {
                // On failure this conversion is skipped and sameDictionary stays null on a new
                // instance.
                sameDictionary = Conversions.CStructToDictionary(theStruct.sameDictionary);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvTestDictionaryResultStruct theStruct = new nvTestDictionaryResultStruct();

            // The dictionary is converted before allocation, so the unmanaged block receives the
            // converted struct field.
            theStruct.sameDictionary = Conversions.DictionaryToCStruct(sameDictionary);
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(theStruct));
            Marshal.StructureToPtr(theStruct, structPtr, false);
            return structPtr;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
