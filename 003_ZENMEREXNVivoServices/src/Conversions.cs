/*
 * Converts data between managed C# values and unmanaged memory shared with native code, using
 * Marshal.AllocHGlobal to build and Marshal.FreeHGlobal to free. It covers three groups: lists of
 * DTOs, tagged generic values with their nested arrays and dictionaries, and flat number or string
 * arrays. Most native collections are a header holding a count and a pointer to a block of
 * pointer-sized slots, which readers walk in steps of IntPtr.Size; number arrays store their
 * values inline instead. Builders are paired with Release methods that free the same tree of
 * allocations from the inside out, so a pointer should go only to the releaser that matches its
 * builder. The static _isx64Platform flag decides whether slot addresses are handled as 32-bit or
 * 64-bit integers.
 */
namespace ZENMEREX.NVivo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    
    /// 
    ///Conversions Class
    ///Code to Convert Blittables to C#
    ///This file gets distributed as a part of Slayer Interop
    /// 
    internal class Conversions
    {
        /// <summary>
        /// True when pointers are 8 bytes wide. The dispatchers read it on every call to choose
        /// between the ToInt32 and ToInt64 walkers. The field is public and writable; setting it to
        /// false in a 64-bit process sends calls to the ToInt32 paths, which throw
        /// OverflowException for addresses outside the Int32 range.
        /// </summary>
        public static bool _isx64Platform = IntPtr.Size == 8;
        /// <summary>
        /// A zero pointer, equal in value to IntPtr.Zero.
        /// </summary>
        public static IntPtr _nullIntPtr = new IntPtr( 0 );

        #region DTO Array Conversion 

        /// <summary>
        /// Copies the nvBusinessObjectIdArray header, then walks its slot block. Each slot holds an
        /// address that is passed to a new BusinessObjectIdDto, and the DTOs come back in slot
        /// order. Address arithmetic uses Int64 on both platforms, which works because ToInt64
        /// widens a 32-bit address. With count 3 in a 64-bit process, the slots read sit at offsets
        /// 0, 8 and 16. A count of zero or less gives an empty list without touching the block. The
        /// native memory is only read, so release it with ReleaseBusinessObjectIdArray after the
        /// list is built.
        /// </summary>
        internal static List<BusinessObjectIdDto> ListFromBusinessObjectIdArray(IntPtr otherPtr)
        {
            nvBusinessObjectIdArray array = (nvBusinessObjectIdArray)Marshal.PtrToStructure(otherPtr, typeof(nvBusinessObjectIdArray));
            List<BusinessObjectIdDto> list = new List<BusinessObjectIdDto>();
            // pos holds the address of the next slot. Turning the pointer into an integer is what
            // lets the loop add IntPtr.Size to move forward.
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                // Reads one pointer-sized value at pos. This value is the address of the element,
                // not the element itself.
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                BusinessObjectIdDto t = new BusinessObjectIdDto(ptr);
                // Moves forward by the pointer width, 4 or 8 bytes, so slot i is read at
                // array.array + i * IntPtr.Size.
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// Goes through ReleaseArray, which frees every element address listed in the slots, then
        /// the slot block, then the header. Afterwards neither otherPtr nor any of those element
        /// addresses may be read.
        /// </summary>
        internal static void ReleaseBusinessObjectIdArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Casts each DTO to SlayerDtoBase and passes the copied list to ArrayFromList. A null list
        /// makes Cast throw ArgumentNullException. A null element makes the later AsStruct call
        /// throw NullReferenceException. The caller owns the returned header pointer and frees it
        /// with ReleaseBusinessObjectIdArray.
        /// </summary>
        public static IntPtr BusinessObjectIdArrayFromBusinessObjectIdList(List<BusinessObjectIdDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Uses the same header-then-slots walk as the business-object-id reader, applied to
        /// nvAttributeValueArray. Each slot address becomes an AttributeValueDto, and the list
        /// keeps slot order.
        /// </summary>
        internal static List<AttributeValueDto> ListFromAttributeValueArray(IntPtr otherPtr)
        {
            nvAttributeValueArray array = (nvAttributeValueArray)Marshal.PtrToStructure(otherPtr, typeof(nvAttributeValueArray));
            List<AttributeValueDto> list = new List<AttributeValueDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                AttributeValueDto t = new AttributeValueDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// Call this once per pointer. ReleaseArray also frees the header block, so a second call
        /// would free memory that is already released.
        /// </summary>
        internal static void ReleaseAttributeValueArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Returns a header whose slot block is IntPtr.Size * Count bytes; with 5 values in a
        /// 64-bit process, that block is 40 bytes.
        /// </summary>
        public static IntPtr AttributeValueArrayFromAttributeValueList(List<AttributeValueDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Builds BasicAttributeDto objects from the nvBasicAttributeArray slots. A header count of
        /// zero skips the loop and yields an empty list.
        /// </summary>
        internal static List<BasicAttributeDto> ListFromBasicAttributeArray(IntPtr otherPtr)
        {
            nvBasicAttributeArray array = (nvBasicAttributeArray)Marshal.PtrToStructure(otherPtr, typeof(nvBasicAttributeArray));
            List<BasicAttributeDto> list = new List<BasicAttributeDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                BasicAttributeDto t = new BasicAttributeDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// Delegates to ReleaseArray, which walks and frees slots only when the count is positive
        /// but always frees the header.
        /// </summary>
        internal static void ReleaseBasicAttributeArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// ToList enumerates the whole Cast first. An element that is not a SlayerDtoBase therefore
        /// throws InvalidCastException before any unmanaged memory is allocated.
        /// </summary>
        public static IntPtr BasicAttributeArrayFromBasicAttributeList(List<BasicAttributeDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// The nvBasicClassificationInfoArray header is copied into a managed struct once. The loop
        /// bound and start address are therefore fixed before any element is read.
        /// </summary>
        internal static List<BasicClassificationInfoDto> ListFromBasicClassificationInfoArray(IntPtr otherPtr)
        {
            nvBasicClassificationInfoArray array = (nvBasicClassificationInfoArray)Marshal.PtrToStructure(otherPtr, typeof(nvBasicClassificationInfoArray));
            List<BasicClassificationInfoDto> list = new List<BasicClassificationInfoDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                BasicClassificationInfoDto t = new BasicClassificationInfoDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseBasicClassificationInfoArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Hands the DTOs to ArrayFromList, whose slot layout is exactly what
        /// ReleaseBasicClassificationInfoArray walks back.
        /// </summary>
        public static IntPtr BasicClassificationInfoArrayFromBasicClassificationInfoList(List<BasicClassificationInfoDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks the nvAssignedAttributeValueArray slots. Element addresses are passed to
        /// AssignedAttributeValueDto exactly as read, with no check for a zero address.
        /// </summary>
        internal static List<AssignedAttributeValueDto> ListFromAssignedAttributeValueArray(IntPtr otherPtr)
        {
            nvAssignedAttributeValueArray array = (nvAssignedAttributeValueArray)Marshal.PtrToStructure(otherPtr, typeof(nvAssignedAttributeValueArray));
            List<AssignedAttributeValueDto> list = new List<AssignedAttributeValueDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                AssignedAttributeValueDto t = new AssignedAttributeValueDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseAssignedAttributeValueArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr AssignedAttributeValueArrayFromAssignedAttributeValueList(List<AssignedAttributeValueDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads AssignedClassificationDto elements. In a 32-bit process, a count of 2 reads the
        /// slots at offsets 0 and 4 of the block.
        /// </summary>
        internal static List<AssignedClassificationDto> ListFromAssignedClassificationArray(IntPtr otherPtr)
        {
            nvAssignedClassificationArray array = (nvAssignedClassificationArray)Marshal.PtrToStructure(otherPtr, typeof(nvAssignedClassificationArray));
            List<AssignedClassificationDto> list = new List<AssignedClassificationDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                AssignedClassificationDto t = new AssignedClassificationDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// Frees the classification element allocations, their slot block and the header. The
        /// pointer must have the header-and-slots layout the reader expects.
        /// </summary>
        internal static void ReleaseAssignedClassificationArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr AssignedClassificationArrayFromAssignedClassificationList(List<AssignedClassificationDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// The loop bound comes from the header count, so the native side must supply at least that
        /// many readable slots in the nvNodeArray block.
        /// </summary>
        internal static List<NodeDto> ListFromNodeArray(IntPtr otherPtr)
        {
            nvNodeArray array = (nvNodeArray)Marshal.PtrToStructure(otherPtr, typeof(nvNodeArray));
            List<NodeDto> list = new List<NodeDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                NodeDto t = new NodeDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseNodeArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Node DTOs pass through ArrayFromList in list order, so slot i holds node i.
        /// </summary>
        public static IntPtr NodeArrayFromNodeList(List<NodeDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Produces one NodeSummaryItemDto per slot of the nvNodeSummaryItemArray, in order.
        /// Reading neither changes nor frees the native memory.
        /// </summary>
        internal static List<NodeSummaryItemDto> ListFromNodeSummaryItemArray(IntPtr otherPtr)
        {
            nvNodeSummaryItemArray array = (nvNodeSummaryItemArray)Marshal.PtrToStructure(otherPtr, typeof(nvNodeSummaryItemArray));
            List<NodeSummaryItemDto> list = new List<NodeSummaryItemDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                NodeSummaryItemDto t = new NodeSummaryItemDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseNodeSummaryItemArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr NodeSummaryItemArrayFromNodeSummaryItemList(List<NodeSummaryItemDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Turns nvFolderArray slots into FolderDto objects. Call ReleaseFolderArray only after
        /// this returns, because the loop reads the native block until it finishes.
        /// </summary>
        internal static List<FolderDto> ListFromFolderArray(IntPtr otherPtr)
        {
            nvFolderArray array = (nvFolderArray)Marshal.PtrToStructure(otherPtr, typeof(nvFolderArray));
            List<FolderDto> list = new List<FolderDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                FolderDto t = new FolderDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseFolderArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr FolderArrayFromFolderList(List<FolderDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads SourcePropertiesDto elements. The address arithmetic is Int64 even in a 32-bit
        /// process, where ToInt64 simply widens the address.
        /// </summary>
        internal static List<SourcePropertiesDto> ListFromSourcePropertiesArray(IntPtr otherPtr)
        {
            nvSourcePropertiesArray array = (nvSourcePropertiesArray)Marshal.PtrToStructure(otherPtr, typeof(nvSourcePropertiesArray));
            List<SourcePropertiesDto> list = new List<SourcePropertiesDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                SourcePropertiesDto t = new SourcePropertiesDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseSourcePropertiesArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr SourcePropertiesArrayFromSourcePropertiesList(List<SourcePropertiesDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Performs the same walk over nvSourceFolderContentArray, yielding SourceFolderContentDto
        /// objects in slot order.
        /// </summary>
        internal static List<SourceFolderContentDto> ListFromSourceFolderContentArray(IntPtr otherPtr)
        {
            nvSourceFolderContentArray array = (nvSourceFolderContentArray)Marshal.PtrToStructure(otherPtr, typeof(nvSourceFolderContentArray));
            List<SourceFolderContentDto> list = new List<SourceFolderContentDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                SourceFolderContentDto t = new SourceFolderContentDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseSourceFolderContentArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr SourceFolderContentArrayFromSourceFolderContentList(List<SourceFolderContentDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks nvNodeFolderContentArray; with count 4 in a 64-bit process, the last slot read
        /// sits at offset 24.
        /// </summary>
        internal static List<NodeFolderContentDto> ListFromNodeFolderContentArray(IntPtr otherPtr)
        {
            nvNodeFolderContentArray array = (nvNodeFolderContentArray)Marshal.PtrToStructure(otherPtr, typeof(nvNodeFolderContentArray));
            List<NodeFolderContentDto> list = new List<NodeFolderContentDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                NodeFolderContentDto t = new NodeFolderContentDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseNodeFolderContentArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr NodeFolderContentArrayFromNodeFolderContentList(List<NodeFolderContentDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Converts nvShortcutFolderContentArray slots to ShortcutFolderContentDto objects. An
        /// empty native array gives an empty list.
        /// </summary>
        internal static List<ShortcutFolderContentDto> ListFromShortcutFolderContentArray(IntPtr otherPtr)
        {
            nvShortcutFolderContentArray array = (nvShortcutFolderContentArray)Marshal.PtrToStructure(otherPtr, typeof(nvShortcutFolderContentArray));
            List<ShortcutFolderContentDto> list = new List<ShortcutFolderContentDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ShortcutFolderContentDto t = new ShortcutFolderContentDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseShortcutFolderContentArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ShortcutFolderContentArrayFromShortcutFolderContentList(List<ShortcutFolderContentDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Differs from the DTO readers: each slot points to a single 8-byte value. That value is
        /// read with ReadInt64 and reinterpreted as UInt64, so a stored -1 comes back as
        /// 18446744073709551615.
        /// </summary>
        internal static List<UInt64> ListFromSubscriptionIdArray(IntPtr otherPtr)
        {
            nvSubscriptionIdArray array = (nvSubscriptionIdArray)Marshal.PtrToStructure(otherPtr, typeof(nvSubscriptionIdArray));
            List<UInt64> list = new List<UInt64>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                // Reads the 8-byte id at the element address, not the slot itself.
                UInt64 t = (UInt64)(Marshal.ReadInt64(ptr));
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// Frees each 8-byte id block, then the slot block, then the header, which is the same
        /// three-level shape the builder below creates.
        /// </summary>
        internal static void ReleaseSubscriptionIdArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Builds the layout that ReleaseArray expects. It allocates a slot block of IntPtr.Size *
        /// Count bytes, one 8-byte allocation per id whose address goes into the slot, and a
        /// separately allocated header copied with StructureToPtr. For the ids [7, 9] in a 64-bit
        /// process, the slot block is 16 bytes and two 8-byte blocks hold 7 and 9.
        /// </summary>
        public static IntPtr SubscriptionIdArrayFromSubscriptionIdList(List<UInt64> theList)
        {
            var arr = new nvSubscriptionIdArray();
            arr.array = Marshal.AllocHGlobal(IntPtr.Size * theList.Count);
            arr.count = theList.Count;
            for (int i = 0; i < theList.Count; i++)
            {
                IntPtr item = Marshal.AllocHGlobal(sizeof(UInt64)); // one allocation per id, as ReleaseArray frees them
                // The UInt64 is written as Int64 bits. Ids above Int64.MaxValue are stored as
                // negative numbers, and the reader's cast restores them.
                Marshal.WriteInt64(item, (Int64)theList[i]);
                // Stores the element address in slot i, at byte offset i * IntPtr.Size.
                Marshal.WriteIntPtr(arr.array, i * IntPtr.Size, item);
            }

            // The header is allocated last, after all slots are filled. Its address is what the
            // caller receives and later releases.
            IntPtr ptArr = Marshal.AllocHGlobal(Marshal.SizeOf(arr));
            Marshal.StructureToPtr(arr, ptArr, false);
            return ptArr;
        }

        /// <summary>
        /// Builds FolderItemsInfoDto objects from the nvFolderItemsInfoArray slots, one per slot
        /// and in order.
        /// </summary>
        internal static List<FolderItemsInfoDto> ListFromFolderItemsInfoArray(IntPtr otherPtr)
        {
            nvFolderItemsInfoArray array = (nvFolderItemsInfoArray)Marshal.PtrToStructure(otherPtr, typeof(nvFolderItemsInfoArray));
            List<FolderItemsInfoDto> list = new List<FolderItemsInfoDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                FolderItemsInfoDto t = new FolderItemsInfoDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseFolderItemsInfoArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// The caller owns the returned header pointer and releases it with
        /// ReleaseFolderItemsInfoArray.
        /// </summary>
        public static IntPtr FolderItemsInfoArrayFromFolderItemsInfoList(List<FolderItemsInfoDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads BusinessObjectLiteDto elements. Each constructor receives an element address, and
        /// the header count alone decides how many elements are read.
        /// </summary>
        internal static List<BusinessObjectLiteDto> ListFromBusinessObjectLiteArray(IntPtr otherPtr)
        {
            nvBusinessObjectLiteArray array = (nvBusinessObjectLiteArray)Marshal.PtrToStructure(otherPtr, typeof(nvBusinessObjectLiteArray));
            List<BusinessObjectLiteDto> list = new List<BusinessObjectLiteDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                BusinessObjectLiteDto t = new BusinessObjectLiteDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseBusinessObjectLiteArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr BusinessObjectLiteArrayFromBusinessObjectLiteList(List<BusinessObjectLiteDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Produces UserProfileObjectDto objects from nvUserProfileObjectArray. The native memory
        /// is only read and stays allocated until its release method runs.
        /// </summary>
        internal static List<UserProfileObjectDto> ListFromUserProfileObjectArray(IntPtr otherPtr)
        {
            nvUserProfileObjectArray array = (nvUserProfileObjectArray)Marshal.PtrToStructure(otherPtr, typeof(nvUserProfileObjectArray));
            List<UserProfileObjectDto> list = new List<UserProfileObjectDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                UserProfileObjectDto t = new UserProfileObjectDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseUserProfileObjectArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr UserProfileObjectArrayFromUserProfileObjectList(List<UserProfileObjectDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks the nvBusinessObjectNameAndOwnerArray slots into BusinessObjectNameAndOwnerDto
        /// objects, keeping slot order.
        /// </summary>
        internal static List<BusinessObjectNameAndOwnerDto> ListFromBusinessObjectNameAndOwnerArray(IntPtr otherPtr)
        {
            nvBusinessObjectNameAndOwnerArray array = (nvBusinessObjectNameAndOwnerArray)Marshal.PtrToStructure(otherPtr, typeof(nvBusinessObjectNameAndOwnerArray));
            List<BusinessObjectNameAndOwnerDto> list = new List<BusinessObjectNameAndOwnerDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                BusinessObjectNameAndOwnerDto t = new BusinessObjectNameAndOwnerDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseBusinessObjectNameAndOwnerArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr BusinessObjectNameAndOwnerArrayFromBusinessObjectNameAndOwnerList(List<BusinessObjectNameAndOwnerDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads MemoLinkInfoDto elements. Slot i sits at array.array + i * IntPtr.Size, for
        /// example at offset 16 for i = 2 in a 64-bit process.
        /// </summary>
        internal static List<MemoLinkInfoDto> ListFromMemoLinkInfoArray(IntPtr otherPtr)
        {
            nvMemoLinkInfoArray array = (nvMemoLinkInfoArray)Marshal.PtrToStructure(otherPtr, typeof(nvMemoLinkInfoArray));
            List<MemoLinkInfoDto> list = new List<MemoLinkInfoDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                MemoLinkInfoDto t = new MemoLinkInfoDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseMemoLinkInfoArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr MemoLinkInfoArrayFromMemoLinkInfoList(List<MemoLinkInfoDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Turns nvRangeArray slots into RangeDto objects, in order.
        /// </summary>
        internal static List<RangeDto> ListFromRangeArray(IntPtr otherPtr)
        {
            nvRangeArray array = (nvRangeArray)Marshal.PtrToStructure(otherPtr, typeof(nvRangeArray));
            List<RangeDto> list = new List<RangeDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                RangeDto t = new RangeDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// After this call, neither the header nor any element address it listed may be read again.
        /// </summary>
        internal static void ReleaseRangeArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr RangeArrayFromRangeList(List<RangeDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads nvSourceRangesArrayDeprecated, a different header type from the one
        /// ListFromSourceRangesArray uses, into SourceRangesDeprecatedDto objects. The two readers
        /// are not interchangeable.
        /// </summary>
        internal static List<SourceRangesDeprecatedDto> ListFromSourceRangesArrayDeprecated(IntPtr otherPtr)
        {
            nvSourceRangesArrayDeprecated array = (nvSourceRangesArrayDeprecated)Marshal.PtrToStructure(otherPtr, typeof(nvSourceRangesArrayDeprecated));
            List<SourceRangesDeprecatedDto> list = new List<SourceRangesDeprecatedDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                SourceRangesDeprecatedDto t = new SourceRangesDeprecatedDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseSourceRangesArrayDeprecated(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr SourceRangesArrayDeprecatedFromSourceRangesDeprecatedList(List<SourceRangesDeprecatedDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks the nvSourceRangesArray slots into SourceRangesDto objects.
        /// </summary>
        internal static List<SourceRangesDto> ListFromSourceRangesArray(IntPtr otherPtr)
        {
            nvSourceRangesArray array = (nvSourceRangesArray)Marshal.PtrToStructure(otherPtr, typeof(nvSourceRangesArray));
            List<SourceRangesDto> list = new List<SourceRangesDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                SourceRangesDto t = new SourceRangesDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseSourceRangesArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr SourceRangesArrayFromSourceRangesList(List<SourceRangesDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Builds ReferenceRangeDto objects. A negative header count behaves like zero because the
        /// loop condition fails at once.
        /// </summary>
        internal static List<ReferenceRangeDto> ListFromReferenceRangeArray(IntPtr otherPtr)
        {
            nvReferenceRangeArray array = (nvReferenceRangeArray)Marshal.PtrToStructure(otherPtr, typeof(nvReferenceRangeArray));
            List<ReferenceRangeDto> list = new List<ReferenceRangeDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ReferenceRangeDto t = new ReferenceRangeDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseReferenceRangeArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ReferenceRangeArrayFromReferenceRangeList(List<ReferenceRangeDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads ReferenceRangeIdDto elements from nvReferenceRangeIdArray in slot order.
        /// </summary>
        internal static List<ReferenceRangeIdDto> ListFromReferenceRangeIdArray(IntPtr otherPtr)
        {
            nvReferenceRangeIdArray array = (nvReferenceRangeIdArray)Marshal.PtrToStructure(otherPtr, typeof(nvReferenceRangeIdArray));
            List<ReferenceRangeIdDto> list = new List<ReferenceRangeIdDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ReferenceRangeIdDto t = new ReferenceRangeIdDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseReferenceRangeIdArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ReferenceRangeIdArrayFromReferenceRangeIdList(List<ReferenceRangeIdDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Produces ReferenceContextDto objects, one per slot of nvReferenceContextArray.
        /// </summary>
        internal static List<ReferenceContextDto> ListFromReferenceContextArray(IntPtr otherPtr)
        {
            nvReferenceContextArray array = (nvReferenceContextArray)Marshal.PtrToStructure(otherPtr, typeof(nvReferenceContextArray));
            List<ReferenceContextDto> list = new List<ReferenceContextDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ReferenceContextDto t = new ReferenceContextDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseReferenceContextArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ReferenceContextArrayFromReferenceContextList(List<ReferenceContextDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks the nvCodingNodesIdArray slots into CodingNodesIdDto objects.
        /// </summary>
        internal static List<CodingNodesIdDto> ListFromCodingNodesIdArray(IntPtr otherPtr)
        {
            nvCodingNodesIdArray array = (nvCodingNodesIdArray)Marshal.PtrToStructure(otherPtr, typeof(nvCodingNodesIdArray));
            List<CodingNodesIdDto> list = new List<CodingNodesIdDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                CodingNodesIdDto t = new CodingNodesIdDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseCodingNodesIdArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr CodingNodesIdArrayFromCodingNodesIdList(List<CodingNodesIdDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads OrderByDto elements; with count 1, only the first slot is read.
        /// </summary>
        internal static List<OrderByDto> ListFromOrderByArray(IntPtr otherPtr)
        {
            nvOrderByArray array = (nvOrderByArray)Marshal.PtrToStructure(otherPtr, typeof(nvOrderByArray));
            List<OrderByDto> list = new List<OrderByDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                OrderByDto t = new OrderByDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseOrderByArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Slot order follows list order, so any meaning carried by list position reaches the
        /// native array unchanged.
        /// </summary>
        public static IntPtr OrderByArrayFromOrderByList(List<OrderByDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Turns nvClassificationLayoutItemArray slots into ClassificationLayoutItemDto objects, in
        /// order.
        /// </summary>
        internal static List<ClassificationLayoutItemDto> ListFromClassificationLayoutItemArray(IntPtr otherPtr)
        {
            nvClassificationLayoutItemArray array = (nvClassificationLayoutItemArray)Marshal.PtrToStructure(otherPtr, typeof(nvClassificationLayoutItemArray));
            List<ClassificationLayoutItemDto> list = new List<ClassificationLayoutItemDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ClassificationLayoutItemDto t = new ClassificationLayoutItemDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseClassificationLayoutItemArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ClassificationLayoutItemArrayFromClassificationLayoutItemList(List<ClassificationLayoutItemDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads FrameworkMatrixLayoutItemDto elements, one per slot of
        /// nvFrameworkMatrixLayoutItemArray.
        /// </summary>
        internal static List<FrameworkMatrixLayoutItemDto> ListFromFrameworkMatrixLayoutItemArray(IntPtr otherPtr)
        {
            nvFrameworkMatrixLayoutItemArray array = (nvFrameworkMatrixLayoutItemArray)Marshal.PtrToStructure(otherPtr, typeof(nvFrameworkMatrixLayoutItemArray));
            List<FrameworkMatrixLayoutItemDto> list = new List<FrameworkMatrixLayoutItemDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                FrameworkMatrixLayoutItemDto t = new FrameworkMatrixLayoutItemDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseFrameworkMatrixLayoutItemArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr FrameworkMatrixLayoutItemArrayFromFrameworkMatrixLayoutItemList(List<FrameworkMatrixLayoutItemDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks nvBusinessObjectArray into BusinessObjectDto objects. Release the native pointer
        /// with ReleaseBusinessObjectArray once the list exists.
        /// </summary>
        internal static List<BusinessObjectDto> ListFromBusinessObjectArray(IntPtr otherPtr)
        {
            nvBusinessObjectArray array = (nvBusinessObjectArray)Marshal.PtrToStructure(otherPtr, typeof(nvBusinessObjectArray));
            List<BusinessObjectDto> list = new List<BusinessObjectDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                BusinessObjectDto t = new BusinessObjectDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseBusinessObjectArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr BusinessObjectArrayFromBusinessObjectList(List<BusinessObjectDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Builds ClassificationFolderContentDto objects from the
        /// nvClassificationFolderContentArray slot block.
        /// </summary>
        internal static List<ClassificationFolderContentDto> ListFromClassificationFolderContentArray(IntPtr otherPtr)
        {
            nvClassificationFolderContentArray array = (nvClassificationFolderContentArray)Marshal.PtrToStructure(otherPtr, typeof(nvClassificationFolderContentArray));
            List<ClassificationFolderContentDto> list = new List<ClassificationFolderContentDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ClassificationFolderContentDto t = new ClassificationFolderContentDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseClassificationFolderContentArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ClassificationFolderContentArrayFromClassificationFolderContentList(List<ClassificationFolderContentDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads DatasetColumnDto elements from nvDatasetColumnArray in slot order.
        /// </summary>
        internal static List<DatasetColumnDto> ListFromDatasetColumnArray(IntPtr otherPtr)
        {
            nvDatasetColumnArray array = (nvDatasetColumnArray)Marshal.PtrToStructure(otherPtr, typeof(nvDatasetColumnArray));
            List<DatasetColumnDto> list = new List<DatasetColumnDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                DatasetColumnDto t = new DatasetColumnDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseDatasetColumnArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr DatasetColumnArrayFromDatasetColumnList(List<DatasetColumnDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Performs the same walk over nvImportDatasetColumnArray, producing ImportDatasetColumnDto
        /// objects.
        /// </summary>
        internal static List<ImportDatasetColumnDto> ListFromImportDatasetColumnArray(IntPtr otherPtr)
        {
            nvImportDatasetColumnArray array = (nvImportDatasetColumnArray)Marshal.PtrToStructure(otherPtr, typeof(nvImportDatasetColumnArray));
            List<ImportDatasetColumnDto> list = new List<ImportDatasetColumnDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ImportDatasetColumnDto t = new ImportDatasetColumnDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseImportDatasetColumnArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ImportDatasetColumnArrayFromImportDatasetColumnList(List<ImportDatasetColumnDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads ColumnSortDto elements; each list position equals its slot index.
        /// </summary>
        internal static List<ColumnSortDto> ListFromColumnSortArray(IntPtr otherPtr)
        {
            nvColumnSortArray array = (nvColumnSortArray)Marshal.PtrToStructure(otherPtr, typeof(nvColumnSortArray));
            List<ColumnSortDto> list = new List<ColumnSortDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ColumnSortDto t = new ColumnSortDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseColumnSortArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ColumnSortArrayFromColumnSortList(List<ColumnSortDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks nvColumnFilterArray into ColumnFilterDto objects.
        /// </summary>
        internal static List<ColumnFilterDto> ListFromColumnFilterArray(IntPtr otherPtr)
        {
            nvColumnFilterArray array = (nvColumnFilterArray)Marshal.PtrToStructure(otherPtr, typeof(nvColumnFilterArray));
            List<ColumnFilterDto> list = new List<ColumnFilterDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ColumnFilterDto t = new ColumnFilterDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseColumnFilterArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ColumnFilterArrayFromColumnFilterList(List<ColumnFilterDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Produces ColumnGroupDto objects, one per slot of nvColumnGroupArray.
        /// </summary>
        internal static List<ColumnGroupDto> ListFromColumnGroupArray(IntPtr otherPtr)
        {
            nvColumnGroupArray array = (nvColumnGroupArray)Marshal.PtrToStructure(otherPtr, typeof(nvColumnGroupArray));
            List<ColumnGroupDto> list = new List<ColumnGroupDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ColumnGroupDto t = new ColumnGroupDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseColumnGroupArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ColumnGroupArrayFromColumnGroupList(List<ColumnGroupDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads DatasetAutoCodeColumnFilterDto elements from nvDatasetAutoCodeColumnFilterArray.
        /// </summary>
        internal static List<DatasetAutoCodeColumnFilterDto> ListFromDatasetAutoCodeColumnFilterArray(IntPtr otherPtr)
        {
            nvDatasetAutoCodeColumnFilterArray array = (nvDatasetAutoCodeColumnFilterArray)Marshal.PtrToStructure(otherPtr, typeof(nvDatasetAutoCodeColumnFilterArray));
            List<DatasetAutoCodeColumnFilterDto> list = new List<DatasetAutoCodeColumnFilterDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                DatasetAutoCodeColumnFilterDto t = new DatasetAutoCodeColumnFilterDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseDatasetAutoCodeColumnFilterArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr DatasetAutoCodeColumnFilterArrayFromDatasetAutoCodeColumnFilterList(List<DatasetAutoCodeColumnFilterDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Turns nvReachOptionArray slots into ReachOptionDto objects.
        /// </summary>
        internal static List<ReachOptionDto> ListFromReachOptionArray(IntPtr otherPtr)
        {
            nvReachOptionArray array = (nvReachOptionArray)Marshal.PtrToStructure(otherPtr, typeof(nvReachOptionArray));
            List<ReachOptionDto> list = new List<ReachOptionDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                ReachOptionDto t = new ReachOptionDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseReachOptionArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr ReachOptionArrayFromReachOptionList(List<ReachOptionDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Reads WordFrequencyCountDto elements in slot order; a count of 3 reads three slots and
        /// no more.
        /// </summary>
        internal static List<WordFrequencyCountDto> ListFromWordFrequencyCountArray(IntPtr otherPtr)
        {
            nvWordFrequencyCountArray array = (nvWordFrequencyCountArray)Marshal.PtrToStructure(otherPtr, typeof(nvWordFrequencyCountArray));
            List<WordFrequencyCountDto> list = new List<WordFrequencyCountDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                WordFrequencyCountDto t = new WordFrequencyCountDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseWordFrequencyCountArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        public static IntPtr WordFrequencyCountArrayFromWordFrequencyCountList(List<WordFrequencyCountDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        /// <summary>
        /// Walks nvCodingQueryCriterionArray into CodingQueryCriterionDto objects.
        /// </summary>
        internal static List<CodingQueryCriterionDto> ListFromCodingQueryCriterionArray(IntPtr otherPtr)
        {
            nvCodingQueryCriterionArray array = (nvCodingQueryCriterionArray)Marshal.PtrToStructure(otherPtr, typeof(nvCodingQueryCriterionArray));
            List<CodingQueryCriterionDto> list = new List<CodingQueryCriterionDto>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                CodingQueryCriterionDto t = new CodingQueryCriterionDto(ptr);
                pos += IntPtr.Size;
                list.Add(t);
            }
            return list;
        }

        internal static void ReleaseCodingQueryCriterionArray(IntPtr otherPtr)
        {
            ReleaseArray(otherPtr);
        }

        /// <summary>
        /// Like the other DTO builders, this relies on ArrayFromList for the slot layout that the
        /// matching release method frees.
        /// </summary>
        public static IntPtr CodingQueryCriterionArrayFromCodingQueryCriterionList(List<CodingQueryCriterionDto> theList)
        {
            return ArrayFromList(theList.Cast<SlayerDtoBase>().ToList());  
        }

        #endregion
        

        #region Buffer, Epoch, Generic and Dictionary Blittables

        /// <summary>
        /// Copies a native buffer into a new managed byte array. The Buffer header gives a data
        /// pointer and a length, and Marshal.Copy reads exactly that many bytes. A length of zero
        /// yields an empty array. The native buffer is left untouched and still needs ReleaseBuffer
        /// if it came from ByteArrayToBuffer.
        /// </summary>
        public static byte[] BufferToByteArray(IntPtr bufPtr)
        {
            Buffer buffer = (Buffer)Marshal.PtrToStructure(bufPtr, typeof(Buffer));
            byte[] ba = new byte[buffer._length];
            // _length is cast to int for Marshal.Copy; the managed array was sized from the same
            // field, so both sides agree.
            Marshal.Copy(buffer._data, ba, 0, (int)buffer._length);
            return ba;
        }

        /// <summary>
        /// Makes two unmanaged allocations: one holding a copy of the bytes, and one holding the
        /// Buffer header that points to them. The header pointer is returned. For a 10-byte input,
        /// _data points to 10 copied bytes and _length is 10. ReleaseBuffer frees both blocks.
        /// </summary>
        public static IntPtr ByteArrayToBuffer(byte[] ba)
        {
            Buffer buffer = new Buffer();
            buffer._data = Marshal.AllocHGlobal(ba.Length); /* unmanaged memory - don’t forget to marshal.freehglobal! */
            Marshal.Copy(ba, 0, buffer._data, ba.Length);
            buffer._length = ba.Length;
            int size = Marshal.SizeOf(buffer);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            // false is required here because ptr is freshly allocated and holds no earlier
            // structure whose fields could be freed.
            Marshal.StructureToPtr(buffer, ptr, false);  // or true to free pointers 
            return ptr;
        }

        /// <summary>
        /// Reads the header first to recover _data, frees the byte block, then frees the header
        /// itself. Reversing these steps would read freed memory.
        /// </summary>
        public static void ReleaseBuffer(IntPtr bufPtr)
        {
            Buffer buffer = (Buffer)Marshal.PtrToStructure(bufPtr, typeof(Buffer));
            Marshal.FreeHGlobal(buffer._data);
            Marshal.FreeHGlobal(bufPtr);
        }

        /// <summary>
        /// Converts milliseconds since the Unix epoch, built here with unspecified Kind, into a
        /// DateTime. 86,400,000 gives exactly one day after the epoch, and negative values give
        /// earlier times. Values beyond the DateTime range make AddMilliseconds throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime EpochToDateTime(Int64 milliseconds)
        {
            DateTime dtEpoch = new DateTime(1970, 1, 1);
            return dtEpoch.AddMilliseconds(milliseconds);
        }

        /// <summary>
        /// Inverse of EpochToDateTime: subtracts the epoch and truncates TotalMilliseconds toward
        /// zero, so 1.9 ms past the epoch becomes 1. The subtraction ignores Kind, so local and UTC
        /// values with the same clock reading give the same number.
        /// </summary>
        public static Int64 DateTimeToEpoch(DateTime dateTime)
        {
            DateTime dtEpoch = new DateTime(1970, 1, 1);
            return (Int64)(dateTime - dtEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// Reads an NvGenericStruct and returns the field selected by its type tag, boxed as
        /// object. Strings are copied from an ANSI C string, buffers become byte arrays and
        /// timestamps become DateTime. Arrays become List&lt;object&gt; and dictionaries become
        /// Dictionary&lt;string, object&gt;, and both recurse back into this method for their
        /// elements. Unknown tags and the null tag both yield null, so a caller cannot tell them
        /// apart.
        /// </summary>
        public static object GenericToObject(IntPtr genericPtr)
        {
            NvGenericStruct genericStruct = (NvGenericStruct)Marshal.PtrToStructure(genericPtr, typeof(NvGenericStruct));
            switch (genericStruct.type)
            {
                case GenericTypeEnum.GenericTypeNull:
                    return null;
                case GenericTypeEnum.GenericTypeBool:
                    return genericStruct.boolean;
                case GenericTypeEnum.GenericTypeInt8:
                    return genericStruct.i8;
                case GenericTypeEnum.GenericTypeUInt8:
                    return genericStruct.ui8;
                case GenericTypeEnum.GenericTypeInt16:
                    return genericStruct.i16;
                case GenericTypeEnum.GenericTypeUInt16:
                    return genericStruct.ui16;
                case GenericTypeEnum.GenericTypeInt32:
                    return genericStruct.i32;
                case GenericTypeEnum.GenericTypeUInt32:
                    return genericStruct.ui32;
                case GenericTypeEnum.GenericTypeInt64:
                    return genericStruct.i64;
                case GenericTypeEnum.GenericTypeUInt64:
                    return genericStruct.ui64;
                case GenericTypeEnum.GenericTypeFloat32:
                    return genericStruct.f32;
                case GenericTypeEnum.GenericTypeFloat64:
                    return genericStruct.f64;
                case GenericTypeEnum.GenericTypeString:
                    // PtrToStringAnsi returns null for a zero pointer, so a string generic with no
                    // data reads back as null.
                    return Marshal.PtrToStringAnsi(genericStruct.astring);
                case GenericTypeEnum.GenericTypeBuffer:
                    return BufferToByteArray(genericStruct.buffer);
                case GenericTypeEnum.GenericTypeTimestamp:
                    return EpochToDateTime(genericStruct.timestamp);
                case GenericTypeEnum.GenericTypeArray:
                    // Picks the array walker that matches the pointer width; both walkers return a
                    // List<object>.
                    return (_isx64Platform ? GenericToTypeArray_x64( genericStruct ) : GenericToTypeArray_x86(genericStruct));
                case GenericTypeEnum.GenericTypeDictionary:
                    return CStructToDictionary(genericStruct.dictionary);
                default:
                    return null;
            }          
        }

        /// <summary>
        /// Reads the NvGenericStructArray header referenced by genericStruct.array, then converts
        /// each slot's generic pointer with GenericToObject. Nested arrays and dictionaries are
        /// therefore decoded recursively. With count 2, the slots at offsets 0 and 8 are read.
        /// </summary>
        private static object GenericToTypeArray_x64( NvGenericStruct genericStruct )
        {
            var list = new List<object>();
            NvGenericStructArray structArray = (NvGenericStructArray)Marshal.PtrToStructure(genericStruct.array, typeof(NvGenericStructArray));
            Int64 pos64 = structArray.array.ToInt64();
            
            for (int i = 0; i < structArray.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos64), typeof(IntPtr));
                object item = GenericToObject(ptr);
                pos64 += IntPtr.Size;
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// 32-bit twin of GenericToTypeArray_x64. It keeps the address in an int, which fits 4-byte
        /// pointers, and moves forward 4 bytes per slot.
        /// </summary>
        private static object GenericToTypeArray_x86(NvGenericStruct genericStruct)
        {
            var list = new List<object>();
            NvGenericStructArray structArray = (NvGenericStructArray)Marshal.PtrToStructure(genericStruct.array, typeof(NvGenericStructArray));
            int pos32 = structArray.array.ToInt32();
            
            for (int i = 0; i < structArray.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos32), typeof(IntPtr));
                object item = GenericToObject(ptr);
                pos32 += IntPtr.Size;
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Allocates a new NvGenericStruct in unmanaged memory and fills it by testing the runtime
        /// type of o in a fixed order, setting the type tag and the matching field. Strings, byte
        /// arrays, lists and dictionaries get further allocations attached to the struct, and
        /// nested values are converted by recursion. null, and any type with no branch such as
        /// decimal or List&lt;string&gt;, leave the struct at its default field values. Release the
        /// returned pointer with ReleaseGeneric.
        /// </summary>
        public static IntPtr ObjectToGeneric(object o)
        {
            var genericStruct = new NvGenericStruct();
            if (o != null)
            {
                if (o is bool)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeBool;
                    genericStruct.boolean = (bool)o;
                }
                else if (o is char)
                {
                    // A char is tagged Int8 and stored in i8, so GenericToObject returns the i8
                    // field rather than a char.
                    genericStruct.type = GenericTypeEnum.GenericTypeInt8;
                    genericStruct.i8 = (char)o;
                }
                else if (o is byte)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeUInt8;
                    genericStruct.ui8 = (byte)o;
                }
                else if (o is System.Int16)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeInt16;
                    genericStruct.i16 = (Int16)o;
                }
                else if (o is System.UInt16)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeUInt16;
                    genericStruct.ui16 = (UInt16)o;
                }
                else if (o is Int32)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeInt32;
                    genericStruct.i32 = (Int32)o;
                }
                else if (o is System.UInt32)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeUInt32;
                    genericStruct.ui32 = (UInt32)o;
                }
                else if (o is Int64)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeInt64;
                    genericStruct.i64 = (Int64)o;
                }
                else if (o is System.UInt64)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeUInt64;
                    genericStruct.ui64 = (UInt64)o;
                }
                else if (o is System.Single)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeFloat32;
                    genericStruct.f32 = (float)o;
                }
                else if (o is System.Double)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeFloat64;
                    genericStruct.f64 = (double)o;
                }
                else if (o is string)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeString;
                    // StringToHGlobalAnsi allocates a new ANSI copy; ReleaseGeneric frees it in
                    // its string branch.
                    genericStruct.astring = Marshal.StringToHGlobalAnsi((string)o);
                }
                else if (o is byte[])
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeBuffer;
                    // Goes through ByteArrayToBuffer, which allocates both a data block and a
                    // Buffer header.
                    genericStruct.buffer = ByteArrayToBuffer((byte[])o);
                }
                else if (o is DateTime)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeTimestamp;
                    // Converted through DateTimeToEpoch, so any precision below a millisecond is
                    // dropped.
                    genericStruct.timestamp = DateTimeToEpoch((DateTime)o);
                }
                else if (o is List<object>)
                {
                    // Only an exact List<object> matches here; a list with a different element
                    // type reaches no branch.
                    genericStruct.type = GenericTypeEnum.GenericTypeArray;
                    NvGenericStructArray structArray = ( _isx64Platform ) ? GenericArrayToGeneric_x64(o) : GenericArrayToGeneric_x86(o);
                    // The array header is placed in its own allocation, and its address is stored
                    // in the struct. ReleaseGeneric frees this block after releasing the elements.
                    genericStruct.array = Marshal.AllocHGlobal(Marshal.SizeOf(structArray));
                    Marshal.StructureToPtr(structArray, genericStruct.array, false);
                }
                else if (o is Dictionary<string, object>)
                {
                    genericStruct.type = GenericTypeEnum.GenericTypeDictionary;
                    // Only Dictionary<string, object> matches. The struct keeps the header pointer
                    // that DictionaryToCStruct returns.
                    genericStruct.dictionary = DictionaryToCStruct((Dictionary<string, object>)o);
                }
            }

            // The struct is copied into fresh memory last, after every nested allocation exists,
            // so all of its pointer fields are already set when copied.
            IntPtr ptrNewItem = Marshal.AllocHGlobal(Marshal.SizeOf(genericStruct));
            Marshal.StructureToPtr(genericStruct, ptrNewItem, false); 
            return ptrNewItem;
        }

        /// <summary>
        /// Allocates a slot block of IntPtr.Size * Count bytes and fills slot i with the pointer
        /// that ObjectToGeneric returns for item i, keeping list order. The header is returned by
        /// value, and ObjectToGeneric copies it into unmanaged memory.
        /// </summary>
        private static NvGenericStructArray GenericArrayToGeneric_x64( Object o )
        {
            var list = (List<object>)o;
            NvGenericStructArray structArray = new NvGenericStructArray();
            structArray.count = list.Count;

            // Create array
            structArray.array = Marshal.AllocHGlobal(IntPtr.Size * list.Count);

            // Marshal items
            Int64 pos = structArray.array.ToInt64();
            foreach (var item in list)
            {
                IntPtr ptr = ObjectToGeneric(item);
                // StructureToPtr on a boxed IntPtr writes the pointer value itself into the slot.
                Marshal.StructureToPtr(ptr, new IntPtr(pos), false);
                pos += IntPtr.Size;
            }

            return structArray;
        }

        /// <summary>
        /// 32-bit twin of GenericArrayToGeneric_x64. It keeps the slot address in an int and moves
        /// forward 4 bytes per element.
        /// </summary>
        private static NvGenericStructArray GenericArrayToGeneric_x86(object o)
        {
            var list = (List<object>)o;
            NvGenericStructArray structArray = new NvGenericStructArray();
            structArray.count = list.Count;

            // Create array
            structArray.array = Marshal.AllocHGlobal(IntPtr.Size * list.Count);

            // Marshal items
            int pos = structArray.array.ToInt32();
            foreach (var item in list)
            {
                IntPtr ptr = ObjectToGeneric(item);
                Marshal.StructureToPtr(ptr, new IntPtr(pos), false);
                pos += IntPtr.Size;
            }

            return structArray;
        }

        /// <summary>
        /// Frees a tree of NvGenericStruct values made by ObjectToGeneric. The string branch frees
        /// the ANSI copy. The array branch releases each element generic recursively and then the
        /// array header. The dictionary branch hands off to ReleaseDictionary. Finally the struct
        /// block itself is freed. Tags with no case here free only the struct block.
        /// </summary>
        public static void ReleaseGeneric(IntPtr genericPtr)
        {
            NvGenericStruct genericStruct = (NvGenericStruct)Marshal.PtrToStructure(genericPtr, typeof(NvGenericStruct));
            switch (genericStruct.type)
            {
                case GenericTypeEnum.GenericTypeString:
                    Marshal.FreeHGlobal(genericStruct.astring);
                    break;
                case GenericTypeEnum.GenericTypeArray:
                    // The header is read before genericStruct.array is freed, because the element
                    // walk needs its count and slot pointer.
                    NvGenericStructArray structArray = (NvGenericStructArray)Marshal.PtrToStructure(genericStruct.array, typeof(NvGenericStructArray));
                    if (_isx64Platform)
                    {
                        ReleaseGenericTypeArray_x64(structArray);
                    }
                    else
                    {
                        ReleaseGenericTypeArray_x86(structArray);
                    }
                    Marshal.FreeHGlobal(genericStruct.array);
                    break;
                case GenericTypeEnum.GenericTypeDictionary:
                    ReleaseDictionary(genericStruct.dictionary);
                    break;
            }

            // Freed last, since genericStruct was copied out of it at the start and every branch
            // has finished with the nested memory.
            Marshal.FreeHGlobal(genericPtr);
        }


        /// <summary>
        /// Walks the slot block and passes each element pointer to ReleaseGeneric, which recurses
        /// into nested arrays and dictionaries.
        /// </summary>
        private static void ReleaseGenericTypeArray_x64(NvGenericStructArray structArray)
        {
            Int64 pos64 = structArray.array.ToInt64();
            for (int i = 0; i < structArray.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos64), typeof(IntPtr));
                ReleaseGeneric(ptr);
                pos64 += IntPtr.Size;
            }
        }

        /// <summary>
        /// 32-bit twin of ReleaseGenericTypeArray_x64, reading each slot at a 4-byte step.
        /// </summary>
        private static void ReleaseGenericTypeArray_x86(NvGenericStructArray structArray)
        {
            int pos32 = structArray.array.ToInt32();
            for (int i = 0; i < structArray.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos32), typeof(IntPtr));
                ReleaseGeneric(ptr);
                pos32 += IntPtr.Size;
            }
        }


        /// <summary>
        /// Rebuilds a managed dictionary from an NvDictionaryStruct. Each slot points to an
        /// NvKeyValueStruct whose key is an ANSI string and whose value is a generic decoded by
        /// GenericToObject. Keys that come back null are skipped. When a key repeats, the first
        /// value is kept, so two entries both keyed "a" give one entry with the earlier value.
        /// Address arithmetic uses Int64 on both platforms, and the native memory is only read.
        /// </summary>
        public static Dictionary<string, object> CStructToDictionary(IntPtr dictStructPtr)
        {
            var newDict = new Dictionary<string, object>();

            NvDictionaryStruct dictStruct = (NvDictionaryStruct)Marshal.PtrToStructure(dictStructPtr, typeof(NvDictionaryStruct));
            Int64 pos = dictStruct.array.ToInt64();
            for (int i = 0; i < dictStruct.count; i++)
            {
                // Get the <key,value> structure.
                IntPtr keyValuePtr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                NvKeyValueStruct keyValueStruct = (NvKeyValueStruct)Marshal.PtrToStructure(keyValuePtr, typeof(NvKeyValueStruct));
                
                // Get the string.
                string key = Marshal.PtrToStringAnsi(keyValueStruct.key);

                // Get the generic.
                object genericValue = GenericToObject(keyValueStruct.value);
                
                // Add value.
                if (key != null && !newDict.ContainsKey(key))
                {
                    newDict.Add(key, genericValue);
                }

                pos += IntPtr.Size;
            }

            return newDict;
        }
        #endregion

        #region Memory deallocation function implementations

        /// <summary>
        /// Frees a DTO-style array: each slot's element allocation, the slot block and the header.
        /// It uses the walker for the current pointer width.
        /// </summary>
        public static void ReleaseArray(IntPtr otherPtr)
        {
            if (_isx64Platform)
                ReleaseArray_x64(otherPtr);
            else
                ReleaseArray_x86(otherPtr);
        }

        /// <summary>
        /// Copies the NvGenericDtoArray header. When count is positive, it reads each slot as an
        /// Int32 address, frees that address, and then frees the slot block. The header block is
        /// freed whatever the count. For count 2, the slots at offsets 0 and 4 are freed.
        /// </summary>
        private static void ReleaseArray_x86(IntPtr otherPtr)
        {
            NvGenericDtoArray array = (NvGenericDtoArray)Marshal.PtrToStructure(otherPtr, typeof(NvGenericDtoArray));
            if (array.count > 0)
            {
                var pos32 = array.array.ToInt32();
                for (int i = 0; i < array.count; i++)
                {
                    // The slot contents are read as an Int32 and widened into an IntPtr, which
                    // matches a 4-byte pointer.
                    var itemToClean = new IntPtr((Int32)Marshal.PtrToStructure(new IntPtr(pos32), typeof(Int32)));
                    Marshal.FreeHGlobal(itemToClean); // encapsulated object
                    pos32 += IntPtr.Size;
                }
                Marshal.FreeHGlobal(array.array);
            }

            // Freed last, since array was copied out of it at the start and is no longer needed.
            Marshal.FreeHGlobal(otherPtr);
        }

        /// <summary>
        /// 64-bit twin of ReleaseArray_x86. It reads each slot as an Int64 address and moves
        /// forward 8 bytes.
        /// </summary>
        private static void ReleaseArray_x64(IntPtr otherPtr)
        {
            NvGenericDtoArray array = (NvGenericDtoArray)Marshal.PtrToStructure(otherPtr, typeof(NvGenericDtoArray));
            if (array.count > 0)
            {
                var pos64 = array.array.ToInt64();
                for (int i = 0; i < array.count; i++)
                {
                    var itemToClean = new IntPtr((Int64)Marshal.PtrToStructure(new IntPtr(pos64), typeof(Int64)));
                    Marshal.FreeHGlobal(itemToClean); // encapsulated object
                    pos64 += IntPtr.Size;
                }
                Marshal.FreeHGlobal(array.array);
            }

            Marshal.FreeHGlobal(otherPtr);
        }

        /// <summary>
        /// Builds an NvGenericDtoArray from DTOs, choosing the variant by pointer width. The result
        /// is freed by ReleaseArray or one of the typed Release wrappers above.
        /// </summary>
        public static IntPtr ArrayFromList(IList<SlayerDtoBase> theList)
        {
            return (_isx64Platform) ? ArrayFromList_x64(theList) : ArrayFromList_x86(theList);
        }

        /// <summary>
        /// Allocates a slot block of IntPtr.Size * Count bytes, writes each item's AsStruct result
        /// into successive slots with StructureToPtr, then copies the header into its own
        /// allocation and returns that address. ReleaseArray later treats each slot as an address
        /// to free. With 3 items in a 32-bit process, the slot block is 12 bytes.
        /// </summary>
        private static IntPtr ArrayFromList_x86(IList<SlayerDtoBase> theList)
        {
            var arr = new NvGenericDtoArray();
            arr.array = Marshal.AllocHGlobal(IntPtr.Size * theList.Count);
            arr.count = theList.Count;

            Int32 pos = arr.array.ToInt32();
            foreach (var item in theList)
            {
                // Whatever AsStruct returns is marshalled straight into one pointer-sized slot, so
                // its marshalled size must fit in IntPtr.Size bytes.
                Marshal.StructureToPtr(item.AsStruct(), new IntPtr(pos), false);
                pos += IntPtr.Size;
            }

            IntPtr ptArr = Marshal.AllocHGlobal(Marshal.SizeOf(arr));
            Marshal.StructureToPtr(arr, ptArr, false);

            return ptArr;
        }

        /// <summary>
        /// 64-bit twin of ArrayFromList_x86; with 3 items the slot block is 24 bytes.
        /// </summary>
        private static IntPtr ArrayFromList_x64(IList<SlayerDtoBase> theList)
        {
            var arr = new NvGenericDtoArray();
            arr.array = Marshal.AllocHGlobal(IntPtr.Size * theList.Count);
            arr.count = theList.Count;

            Int64 pos = arr.array.ToInt64();
            foreach (var item in theList)
            {
                Marshal.StructureToPtr(item.AsStruct(), new IntPtr(pos), false);
                pos += IntPtr.Size;
            }

            IntPtr ptArr = Marshal.AllocHGlobal(Marshal.SizeOf(arr));
            Marshal.StructureToPtr(arr, ptArr, false);

            return ptArr;
        }

        /// <summary>
        /// Converts a managed dictionary into an NvDictionaryStruct graph, choosing the variant by
        /// pointer width. ReleaseDictionary frees everything this builds.
        /// </summary>
        public static IntPtr DictionaryToCStruct(Dictionary<string, object> dict)
        {
            return (_isx64Platform) ? DictionaryToCStruct_x64(dict) : DictionaryToCStruct_x86(dict);
        }

        /// <summary>
        /// For each entry, allocates an ANSI copy of the key and converts the value with
        /// ObjectToGeneric. It stores both in an NvKeyValueStruct placed in its own allocation and
        /// writes that struct's address into slot i. Entries follow the dictionary's enumeration
        /// order. A null dict throws NullReferenceException at dict.Count.
        /// </summary>
        private static IntPtr DictionaryToCStruct_x86(Dictionary<string, object> dict)
        {
            var structDict = new NvDictionaryStruct();
            structDict.count = dict.Count;

            // Allocate space for the actual array.
            structDict.array = Marshal.AllocHGlobal(IntPtr.Size * dict.Count);

            // Add key/value structs
            Int32 pos = structDict.array.ToInt32();
            for (int i = 0; i < dict.Count; i++)
            {
                // Create the key value struct.
                string key = dict.Keys.ElementAt(i);
                var keyValue = new NvKeyValueStruct()
                {
                    key = Marshal.StringToHGlobalAnsi(key),
                    value = ObjectToGeneric(dict[key]),
                };

                // Store key/value struct in the array.
                IntPtr ptrKeyValue = Marshal.AllocHGlobal(Marshal.SizeOf(keyValue));
                Marshal.StructureToPtr(keyValue, ptrKeyValue, false);
                // Writes the address of the key/value block into the slot, not the block itself.
                Marshal.StructureToPtr(ptrKeyValue, new IntPtr(pos), false);

                pos += IntPtr.Size;
            }

            // Store array struct.
            IntPtr ptrStruct = Marshal.AllocHGlobal(Marshal.SizeOf(structDict));
            Marshal.StructureToPtr(structDict, ptrStruct, false); // false == no delete

            return ptrStruct;
        }

        /// <summary>
        /// 64-bit twin of DictionaryToCStruct_x86, holding the slot address in an Int64.
        /// </summary>
        private static IntPtr DictionaryToCStruct_x64(Dictionary<string, object> dict)
        {
            var structDict = new NvDictionaryStruct();
            structDict.count = dict.Count;

            // Allocate space for the actual array.
            structDict.array = Marshal.AllocHGlobal(IntPtr.Size * dict.Count);

            // Add key/value structs
            Int64 pos = structDict.array.ToInt64();
            for (int i = 0; i < dict.Count; i++)
            {
                // Create the key value struct.
                string key = dict.Keys.ElementAt(i);
                var keyValue = new NvKeyValueStruct()
                {
                    key = Marshal.StringToHGlobalAnsi(key),
                    value = ObjectToGeneric(dict[key]),
                };

                // Store key/value struct in the array.
                IntPtr ptrKeyValue = Marshal.AllocHGlobal(Marshal.SizeOf(keyValue));
                Marshal.StructureToPtr(keyValue, ptrKeyValue, false);
                Marshal.StructureToPtr(ptrKeyValue, new IntPtr(pos), false);

                pos += IntPtr.Size;
            }

            // Store array struct.
            IntPtr ptrStruct = Marshal.AllocHGlobal(Marshal.SizeOf(structDict));
            Marshal.StructureToPtr(structDict, ptrStruct, false); // false == no delete

            return ptrStruct;
        }

        /// <summary>
        /// Frees one key/value pair in this order: the key string, the value's generic tree, then
        /// the struct block that held both pointers. The struct is copied first so its fields are
        /// still available while freeing.
        /// </summary>
        public static void ReleaseKeyValue(IntPtr keyValuePtr)
        {
            NvKeyValueStruct keyValue = (NvKeyValueStruct)Marshal.PtrToStructure(keyValuePtr, typeof(NvKeyValueStruct));

            // free the key, which is a string.
            Marshal.FreeHGlobal(keyValue.key);

            // Free the value, which is a generic.
            ReleaseGeneric(keyValue.value);

            // Free the actual struct.
            Marshal.FreeHGlobal(keyValuePtr);
        }

        /// <summary>
        /// Chooses the walker by pointer width. Both walkers free every key/value pair, then the
        /// slot block, then the header.
        /// </summary>
        public static void ReleaseDictionary(IntPtr dictPtr)
        {
            if (_isx64Platform)
                ReleaseDictionary_x64(dictPtr);
            else
                ReleaseDictionary_x86(dictPtr);

        }

        /// <summary>
        /// Each slot holds a key/value struct address, and ReleaseKeyValue frees that struct along
        /// with its key and value.
        /// </summary>
        private static void ReleaseDictionary_x64(IntPtr dictPtr)
        {
            NvDictionaryStruct dictStruct = (NvDictionaryStruct)Marshal.PtrToStructure(dictPtr, typeof(NvDictionaryStruct));
            Int64 pos64 = dictStruct.array.ToInt64();
            for (int i = 0; i < dictStruct.count; i++)
            {
                // Get the <key,value> structure.
                IntPtr keyValuePtr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos64), typeof(IntPtr));
                ReleaseKeyValue(keyValuePtr);
                pos64 += IntPtr.Size;
            }

            // Free array.
            Marshal.FreeHGlobal(dictStruct.array);

            // Free the dictionary struct.
            Marshal.FreeHGlobal(dictPtr);
        }

        /// <summary>
        /// 32-bit twin of ReleaseDictionary_x64, stepping 4 bytes per slot.
        /// </summary>
        private static void ReleaseDictionary_x86(IntPtr dictPtr)
        {
            NvDictionaryStruct dictStruct = (NvDictionaryStruct)Marshal.PtrToStructure(dictPtr, typeof(NvDictionaryStruct));
            Int32 pos32 = dictStruct.array.ToInt32();
            for (int i = 0; i < dictStruct.count; i++)
            {
                // Get the <key,value> structure.
                IntPtr keyValuePtr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos32), typeof(IntPtr));
                ReleaseKeyValue(keyValuePtr);
                pos32 += IntPtr.Size;
            }

            // Free array.
            Marshal.FreeHGlobal(dictStruct.array);

            // Free the dictionary struct.
            Marshal.FreeHGlobal(dictPtr);
        }

        /// <summary>
        /// Frees a single HGlobal block, which matches strings made with StringToHGlobalAnsi as in
        /// the builders here.
        /// </summary>
        public static void ReleaseString(IntPtr stringPtr)
        {
            Marshal.FreeHGlobal(stringPtr);
        }
        
        #endregion

        #region general collection functions
        /// <summary>
        /// Copies count 32-bit integers stored inline in the nvInt32Array block into a managed
        /// list. The elements are values, not pointers, so no slot walk is needed. A count of 0
        /// gives an empty list. A negative count throws OverflowException when the managed array is
        /// created.
        /// </summary>
        public static List<Int32> ListFromInt32Array(IntPtr otherPtr)
        {
            nvInt32Array array = (nvInt32Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt32Array));
            var count = array.count;

            var managedInt32Array = new Int32[count];
            Marshal.Copy(array.array, managedInt32Array, 0, count);

            return new List<Int32>(managedInt32Array);
        }

        /// <summary>
        /// Frees the inline value block only when count is positive, then frees the header. The
        /// block holds plain numbers, so nothing inside it needs freeing.
        /// </summary>
        public static void ReleaseInt32Array(IntPtr otherPtr)
        {
            nvInt32Array array = (nvInt32Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt32Array));
            if (array.count > 0)
            {
                Marshal.FreeHGlobal(array.array);
            }

            Marshal.FreeHGlobal(otherPtr);
        }

        /// <summary>
        /// Copies count 64-bit integers from the nvInt64Array value block into a managed list.
        /// </summary>
        public static List<Int64> ListFromInt64Array(IntPtr otherPtr)
        {
            nvInt64Array array = (nvInt64Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt64Array));
            var count = array.count;

            var managedInt64Array = new Int64[count];
            Marshal.Copy(array.array, managedInt64Array, 0, count);

            return new List<Int64>(managedInt64Array);
        }

        /// <summary>
        /// Copies the data as Int64 and casts each value to UInt64. Unless the build enables
        /// overflow checking, the bit pattern is kept, so -1 becomes 18446744073709551615.
        /// </summary>
        public static List<UInt64> ListFromUInt64Array(IntPtr otherPtr)
        {
            nvInt64Array array = (nvInt64Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt64Array));
            var count = array.count;

            var managedInt64Array = new Int64[count];
            Marshal.Copy(array.array, managedInt64Array, 0, count);

            return new List<UInt64>(from i in managedInt64Array select (System.UInt64)i);
        }

        /// <summary>
        /// Frees the 8-byte value block when count is positive, then the header. This is shared by
        /// the UInt64 and double arrays, which use the same header type.
        /// </summary>
        public static void ReleaseInt64Array(IntPtr otherPtr)
        {
            nvInt64Array array = (nvInt64Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt64Array));
            if (array.count > 0)
            {
                Marshal.FreeHGlobal(array.array);
            }

            Marshal.FreeHGlobal(otherPtr);
        }

        /// <summary>
        /// UInt64 arrays share the nvInt64Array layout, so the Int64 releaser frees them.
        /// </summary>
        public static void ReleaseUInt64Array(IntPtr otherPtr)
        {
            Conversions.ReleaseInt64Array(otherPtr);
        }

        /// <summary>
        /// Copies the list into a new unmanaged block of 4 * Count bytes, then allocates the header
        /// that points to it. For [1, 2, 3], that is a 12-byte value block with count 3. Release it
        /// with ReleaseInt32Array.
        /// </summary>
        public static IntPtr Int32ArrayFromInt32List(List<Int32> theList)
        {
            var values = theList.ToArray();
            var count = values.Length;
            var unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)) * count);
            Marshal.Copy(values, 0, unmanagedPointer, count);

            nvInt32Array array = new nvInt32Array()
            {
                array = unmanagedPointer,
                count = count,
            };

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            Marshal.StructureToPtr(array, ptr, false);

            return ptr;
        }

        /// <summary>
        /// Same shape as Int32ArrayFromInt32List with 8-byte values; for 3 values the block is 24
        /// bytes.
        /// </summary>
        public static IntPtr Int64ArrayFromInt64List(List<Int64> theList)
        {
            var values = theList.ToArray();
            var count = values.Length;
            var unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int64)) * count);
            Marshal.Copy(values, 0, unmanagedPointer, count);

            nvInt64Array array = new nvInt64Array()
            {
                array = unmanagedPointer,
                count = count,
            };

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            Marshal.StructureToPtr(array, ptr, false);

            return ptr;
        }

        /// <summary>
        /// Casts each UInt64 to Int64 and reuses the Int64 builder, so UInt64.MaxValue travels as
        /// -1 and ListFromUInt64Array restores it.
        /// </summary>
        public static IntPtr UInt64ArrayFromUInt64List(List<UInt64> theList)
        {
            return Conversions.Int64ArrayFromInt64List((from i in theList select (System.Int64)i).ToList());
        }

        /// <summary>
        /// Chooses the string-array reader by pointer width.
        /// </summary>
        public static List<string> ListFromStringArray(IntPtr otherPtr)
        {
            return (_isx64Platform) ? ListFromStringArray_x64(otherPtr) : ListFromStringArray_x86(otherPtr);
        }

        /// <summary>
        /// Each slot points to a null-terminated ANSI string that PtrToStringAnsi copies into a
        /// managed string. A zero slot yields a null entry, and order follows the slots.
        /// </summary>
        private static List<string> ListFromStringArray_x64(IntPtr otherPtr)
        {
            nvStringArray array = (nvStringArray)Marshal.PtrToStructure(otherPtr, typeof(nvStringArray));
            var retList = new List<string>();
            Int64 pos = (array.array).ToInt64();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                retList.Add(Marshal.PtrToStringAnsi(ptr));
                pos += IntPtr.Size;
            }

            return retList;
        }

        /// <summary>
        /// 32-bit twin of ListFromStringArray_x64, stepping 4 bytes per slot.
        /// </summary>
        private static List<string> ListFromStringArray_x86(IntPtr otherPtr)
        {
            nvStringArray array = (nvStringArray)Marshal.PtrToStructure(otherPtr, typeof(nvStringArray));
            var retList = new List<string>();
            var pos = (array.array).ToInt32();
            for (int i = 0; i < array.count; i++)
            {
                IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                retList.Add(Marshal.PtrToStringAnsi(ptr));
                pos += IntPtr.Size;
            }

            return retList;
        }

        /// <summary>
        /// Frees each string, the slot block and the header. It pairs with
        /// StringArrayFromStringList, whose strings come from StringToHGlobalAnsi.
        /// </summary>
        public static void ReleaseStringArray(IntPtr otherPtr)
        {
            if (_isx64Platform)
                ReleaseStringArray_x64(otherPtr);
            else
                ReleaseStringArray_x86(otherPtr);
        }

        /// <summary>
        /// When count is positive, frees each string address held in the slots, then the slot
        /// block. The header is freed in every case.
        /// </summary>
        private static void ReleaseStringArray_x64(IntPtr otherPtr)
        {
            nvStringArray array = (nvStringArray)Marshal.PtrToStructure(otherPtr, typeof(nvStringArray));
            if (array.count > 0)
            {
                Int64 pos = array.array.ToInt64(); // This is an array of IntPtrs. These point to the Strings
                for (int i = 0; i < array.count; i++)
                {
                    IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));                    
                    Marshal.FreeHGlobal(ptr);
                    pos += IntPtr.Size;
                }

                Marshal.FreeHGlobal(array.array);
            }

            Marshal.FreeHGlobal(otherPtr);
        }

        /// <summary>
        /// 32-bit twin of ReleaseStringArray_x64.
        /// </summary>
        private static void ReleaseStringArray_x86(IntPtr otherPtr)
        {
            nvStringArray array = (nvStringArray)Marshal.PtrToStructure(otherPtr, typeof(nvStringArray));
            if (array.count > 0)
            {
                var pos = array.array.ToInt32(); // This is an array of IntPtrs. These point to the Strings
                for (int i = 0; i < array.count; i++)
                {
                    IntPtr ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(pos), typeof(IntPtr));
                    Marshal.FreeHGlobal(ptr);
                    pos += IntPtr.Size;
                }

                Marshal.FreeHGlobal(array.array);
            }

            Marshal.FreeHGlobal(otherPtr);
        }

        /// <summary>
        /// Chooses the string-array builder by pointer width; release the result with
        /// ReleaseStringArray.
        /// </summary>
        public static IntPtr StringArrayFromStringList(List<string> theList)
        {
            return (_isx64Platform) ? StringArrayFromStringList_x64(theList) : StringArrayFromStringList_x86(theList);
        }

        /// <summary>
        /// Allocates the slot block, then one ANSI copy per list string written into successive
        /// slots, and finally the header. A null string gives a zero slot that reads back as null.
        /// Characters outside the ANSI code page may not round-trip.
        /// </summary>
        private static IntPtr StringArrayFromStringList_x64(List<string> theList)
        {
            var array = new nvStringArray();
            array.count = theList.Count;

            array.array = Marshal.AllocHGlobal(IntPtr.Size * theList.Count);

            Int64 pos = array.array.ToInt64();
            foreach (var myString in theList)
            {
                IntPtr ptrString = Marshal.StringToHGlobalAnsi(myString);

                Marshal.StructureToPtr(ptrString, new IntPtr(pos), false);
                pos += IntPtr.Size;
            }

            IntPtr ptrNewItem = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            Marshal.StructureToPtr(array, ptrNewItem, false);
            return ptrNewItem;
        }

        /// <summary>
        /// 32-bit twin of StringArrayFromStringList_x64, stepping 4 bytes per slot.
        /// </summary>
        private static IntPtr StringArrayFromStringList_x86(List<string> theList)
        {
            var array = new nvStringArray();
            array.count = theList.Count;

            array.array = Marshal.AllocHGlobal(IntPtr.Size * theList.Count);

            Int32 pos = array.array.ToInt32();
            foreach (var myString in theList)
            {
                IntPtr ptrString = Marshal.StringToHGlobalAnsi(myString);

                Marshal.StructureToPtr(ptrString, new IntPtr(pos), false);
                pos += IntPtr.Size;
            }

            IntPtr ptrNewItem = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            Marshal.StructureToPtr(array, ptrNewItem, false);
            return ptrNewItem;
        }

        /// <summary>
        /// Reuses the nvInt64Array header because doubles, like Int64 values, are 8 bytes wide.
        /// Marshal.Copy reads count doubles from the value block.
        /// </summary>
        public static List<double> ListFromDoubleArray(IntPtr otherPtr)
        {
            nvInt64Array array = (nvInt64Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt64Array));
            var count = array.count;

            var managedDoubleArray = new double[count];
            Marshal.Copy(array.array, managedDoubleArray, 0, count);

            return new List<double>(managedDoubleArray);
        }
        /// <summary>
        /// Double arrays have the same layout as Int64 arrays, so the Int64 releaser frees them.
        /// </summary>
        public static void ReleaseDoubleArray(IntPtr otherPtr)
        {
            ReleaseInt64Array(otherPtr);
        }

        /// <summary>
        /// Copies the doubles into a block of 8 * Count bytes and wraps it in an nvInt64Array
        /// header; for 2 values the block is 16 bytes.
        /// </summary>
        public static IntPtr DoubleArrayFromDoubleList(List<double> theList)
        {
            var values = theList.ToArray();
            var count = values.Length;
            var unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(double)) * count);
            Marshal.Copy(values, 0, unmanagedPointer, count);

            nvInt64Array array = new nvInt64Array()
            {
                array = unmanagedPointer,
                count = count,
            };

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            Marshal.StructureToPtr(array, ptr, false);

            return ptr;
        }

        /// <summary>
        /// Reuses the nvInt32Array header because floats, like Int32 values, are 4 bytes wide.
        /// </summary>
        public static List<float> ListFromFloatArray(IntPtr otherPtr)
        {
            nvInt32Array array = (nvInt32Array)Marshal.PtrToStructure(otherPtr, typeof(nvInt32Array));
            var count = array.count;

            var managedFloatArray = new float[count];
            Marshal.Copy(array.array, managedFloatArray, 0, count);

            return new List<float>(managedFloatArray);
        }
        /// <summary>
        /// Float arrays have the same layout as Int32 arrays, so the Int32 releaser frees them.
        /// </summary>
        public static void ReleaseFloatArray(IntPtr otherPtr)
        {
            ReleaseInt32Array(otherPtr);
        }

        /// <summary>
        /// Copies the floats into a block of 4 * Count bytes under an nvInt32Array header; for 5
        /// values the block is 20 bytes.
        /// </summary>
        public static IntPtr FloatArrayFromFloatList(List<float> theList)
        {
            var values = theList.ToArray();
            var count = values.Length;
            var unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * count);
            Marshal.Copy(values, 0, unmanagedPointer, count);

            nvInt32Array array = new nvInt32Array()
            {
                array = unmanagedPointer,
                count = count,
            };

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            Marshal.StructureToPtr(array, ptr, false);

            return ptr;
        }

        #endregion
      
        #region specific type marshaling
     

        /// <summary>
        /// Copies the four fields of an nvProxyProperties struct into a new ProxyProperties object;
        /// the native struct is only read.
        /// </summary>
        public static ProxyProperties CStructToProxyProperties(IntPtr otherPtr)
        {
            var proxyInfo = new ProxyProperties();
            nvProxyProperties proxyProperties = (nvProxyProperties)Marshal.PtrToStructure(otherPtr, typeof(nvProxyProperties));
            
            proxyInfo.Host = proxyProperties.host;
            proxyInfo.Port = proxyProperties.port;
            proxyInfo.UserName = proxyProperties.userName;
            proxyInfo.Password = proxyProperties.password;

            return proxyInfo;
        }

        /// <summary>
        /// Fills an nvProxyProperties from the managed object and copies it into one new unmanaged
        /// block with StructureToPtr. How the string fields are laid out is set by the declaration
        /// of nvProxyProperties. Pair the result with ReleaseProxyProperties.
        /// </summary>
        public static IntPtr ProxyPropertiesToCStruct(ProxyProperties proxyInfo)
        {
            nvProxyProperties proxyProperties = new nvProxyProperties()
            {
                host = proxyInfo.Host,
                port = proxyInfo.Port,
                userName = proxyInfo.UserName,
                password = proxyInfo.Password,                
            };

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(proxyProperties));
            Marshal.StructureToPtr(proxyProperties, ptr, false);

            return ptr;
        }

        /// <summary>
        /// Frees the single block made by ProxyPropertiesToCStruct.
        /// </summary>
        public static void ReleaseProxyProperties(IntPtr otherPtr)
        {
            Marshal.FreeHGlobal(otherPtr);
        }
        #endregion

    }
}
