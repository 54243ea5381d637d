/*
 * Result codes for the generic test call, which hold only the success value zero.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// TestGenericErrorCodes
    /// </summary>
    public enum TestGenericErrorCodes
    {
        TESTGENERIC_OK = 0,
    }
}
