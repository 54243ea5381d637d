/*
 * Result codes for updating the properties of a stream source, plus the key strings for its
 * optional arguments. The errors cover a general failure, an invalid stream source, and a waveform
 * file path that was rejected. The keys are camel-case strings, and callers must match their exact
 * case.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UpdateStreamSourcePropertiesErrorCodes
    /// </summary>
    public enum UpdateStreamSourcePropertiesErrorCodes
    {
        UPDATESTREAMSOURCEPROPERTIES_OK = 0,
        UPDATESTREAMSOURCEPROPERTIES_ERROR_FAILED = 1,
        UPDATESTREAMSOURCEPROPERTIES_ERROR_INVALID_STREAM_SOURCE = 2,
        UPDATESTREAMSOURCEPROPERTIES_ERROR_INVALID_WAVEFORM_FILE_PATH = 3,
    }

    /// <summary>
    /// UpdateStreamSourcePropertiesOptionalArguments
    /// </summary>
    public struct UpdateStreamSourcePropertiesOptionalArguments
    {
        /// <summary>
        /// Each value, such as "fileSize" here, is matched as written, so renaming a field is
        /// harmless but changing its string changes the key.
        /// </summary>
        public const string FILESIZE = "fileSize";
        public const string CHECKSUM = "checksum";
        public const string WAVEFORMURL = "waveformUrl";
    }
}
