/*
 * Contract for DTOs that read from and write to native structs.
 */
namespace ZENMEREX.NVivo.Services
{
  public abstract class SlayerDtoBase
  {
    internal abstract void FromIntPtr(System.IntPtr structPtr);
    internal abstract System.IntPtr AsStruct();
  }
}
