/*
 * Result codes for a call that is not implemented, which hold only the success value zero.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UnimplementedCallErrorCodes
    /// </summary>
    public enum UnimplementedCallErrorCodes
    {
        UNIMPLEMENTEDCALL_OK = 0,
    }
}
