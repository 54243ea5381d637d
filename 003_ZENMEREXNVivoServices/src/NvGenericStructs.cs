namespace ZENMEREX.NVivo.Services
{
    using System;
    using System.Runtime.InteropServices;

    /// 
    ///The generic value, array and dictionary structs that Conversions marshals
    ///to and from Slayer: a type tag followed by the value it tags
    /// 
    [StructLayout(LayoutKind.Explicit)]
    internal struct NvGenericStruct
    {
        /// <summary>
        /// Every value field overlaps at offset 8, so read only the one that matches type. Offset 8
        /// keeps the 8-byte values aligned after the tag, for a 16-byte struct.
        /// </summary>
        [FieldOffset(0)] public GenericTypeEnum type;
        /// <summary>
        /// A bool field marshals as a 4-byte BOOL unless MarshalAs says otherwise.
        /// </summary>
        [FieldOffset(8)] public bool boolean;
        [FieldOffset(8)] public char i8;
        [FieldOffset(8)] public byte ui8;
        [FieldOffset(8)] public Int16 i16;
        [FieldOffset(8)] public UInt16 ui16;
        [FieldOffset(8)] public Int32 i32;
        [FieldOffset(8)] public UInt32 ui32;
        [FieldOffset(8)] public Int64 i64;
        [FieldOffset(8)] public UInt64 ui64;
        [FieldOffset(8)] public float f32;
        [FieldOffset(8)] public double f64;
        [FieldOffset(8)] public IntPtr astring;
        [FieldOffset(8)] public IntPtr buffer;
        [FieldOffset(8)] public Int64 timestamp;
        [FieldOffset(8)] public IntPtr array;
        [FieldOffset(8)] public IntPtr dictionary;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct NvGenericStructArray
    {
        /// <summary>
        /// array points to count elements in unmanaged memory. count is an int, so one block holds
        /// at most 2,147,483,647 entries.
        /// </summary>
        public IntPtr array;
        public int count;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct NvKeyValueStruct
    {
        /// <summary>
        /// Both halves are pointers, so one entry is two pointer-sized fields: 16 bytes on 64-bit,
        /// 8 on 32-bit.
        /// </summary>
        public IntPtr key;
        public IntPtr value;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct NvDictionaryStruct
    {
        /// <summary>
        /// Same pointer-plus-count shape as NvGenericStructArray. Keep the field order, since the
        /// layout is sequential.
        /// </summary>
        public IntPtr array;
        public int count;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct NvGenericDtoArray
    {
        public IntPtr array;
        public int count;
    }
}
