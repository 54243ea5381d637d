/*
 * Constant key strings, "name" and "description", for the optional arguments when general
 * properties are updated.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UpdateGeneralPropertiesOptionalArguments
    /// </summary>
    public struct UpdateGeneralPropertiesOptionalArguments
    {
        public const string NAME = "name";
        public const string DESCRIPTION = "description";
    }
}
