using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Defines methods to control logging in the associated NVivo Server instance. 
    /// </summary>
    public interface ILoggingService
    {
        /// <summary>
        /// Enables console logging.
        /// </summary>
        Task<EnableConsoleLoggingResult> EnableConsoleLoggingAsync();

        /// <summary>
        /// Enables console logging.
        /// </summary>
        Task<EnableConsoleLoggingResult> EnableConsoleLoggingAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Disables console logging.
        /// </summary>
        Task<DisableConsoleLoggingResult> DisableConsoleLoggingAsync();

        /// <summary>
        /// Disables console logging.
        /// </summary>
        Task<DisableConsoleLoggingResult> DisableConsoleLoggingAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Set the log level.
        /// </summary>
        /// <param name="logLevel"> LogLevel value which specifies what events are to be logged, 0: None, 7: Debug</param>
        Task<SetLogLevelResult> SetLogLevelAsync(Int32 logLevel);

        /// <summary>
        /// Set the log level.
        /// </summary>
        /// <param name="logLevel"> LogLevel value which specifies what events are to be logged, 0: None, 7: Debug</param>
        Task<SetLogLevelResult> SetLogLevelAsync(Int32 logLevel, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Sets the absolute path of the log file to use, will create the log file if it does not exist.
        /// </summary>
        /// <param name="logFile">The absolute path of the log file to create.</param>
        Task<SetLogFileResult> SetLogFileAsync(String logFile);

        /// <summary>
        /// Sets the absolute path of the log file to use, will create the log file if it does not exist.
        /// </summary>
        /// <param name="logFile">The absolute path of the log file to create.</param>
        Task<SetLogFileResult> SetLogFileAsync(String logFile, CancellationToken cancellationToken, IProgress<Int32> progress);
    }
    #endregion
}
