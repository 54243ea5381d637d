/*
 * Copies one attribute value record between a managed object and a native nvAttributeValue: id,
 * text, description, order, two flags and an action code. AsStruct allocates unmanaged memory for
 * the native copy, and ReleaseStruct frees it once native code is done with it.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
  public class AttributeValueDto : SlayerDtoBase
  {
    public string attributeValueId { get; set; }
    public string attributeValue { get; set; }
    public string description { get; set; }
    public int orderId { get; set; }
    public bool isSystemDefined { get; set; }
    public bool isDefault { get; set; }
    /// <summary>
    /// action is kept as a raw int, and nothing here gives meaning to its values.
    /// </summary>
    public int action { get; set; }

    public AttributeValueDto()
    {
    }

    public AttributeValueDto(System.IntPtr structPtr)
    {
      FromIntPtr(structPtr);
    }

    internal override sealed void FromIntPtr(System.IntPtr structPtr)
    {
      nvAttributeValue cStruct = (nvAttributeValue) Marshal.PtrToStructure(structPtr, typeof(nvAttributeValue));

      attributeValueId = cStruct.attributeValueId;
      attributeValue = cStruct.attributeValue;
      description = cStruct.description;
      orderId = cStruct.orderId;
      // Both bool flags are copied as read; their native layout is set by nvAttributeValue.
      isSystemDefined = cStruct.isSystemDefined;
      isDefault = cStruct.isDefault;
      action = cStruct.action;
    }

    internal override sealed System.IntPtr AsStruct()
    {
      nvAttributeValue nvCStruct = new nvAttributeValue();

      nvCStruct.attributeValueId = attributeValueId;
      nvCStruct.attributeValue = attributeValue;
      nvCStruct.description = description;
      nvCStruct.orderId = orderId;
      nvCStruct.isSystemDefined = isSystemDefined;
      nvCStruct.isDefault = isDefault;
      nvCStruct.action = action;
      // Marshal.SizeOf gives the unmanaged size of the struct, so the block matches what
      // StructureToPtr writes.
      System.IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nvCStruct));
      Marshal.StructureToPtr(nvCStruct, ptr, false);
      return ptr;
    }

    internal static void ReleaseStruct(System.IntPtr structPtr)
    {
      // Only the outer block is freed, because AsStruct allocated nothing else for this type.
      Marshal.FreeHGlobal(structPtr);
    }
  }
}
