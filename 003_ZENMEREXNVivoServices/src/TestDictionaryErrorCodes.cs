/*
 * Result codes for the dictionary test call, which hold only the success value zero.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// TestDictionaryErrorCodes
    /// </summary>
    public enum TestDictionaryErrorCodes
    {
        TESTDICTIONARY_OK = 0,
    }
}
