using System;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Disposable itself, yet each ISlayerProject returned by OpenProject is also IDisposable, so
    /// projects need their own disposal. CreateProject returns only an int error code, not a
    /// project, so a newly created file must still go through OpenProject before use.
    /// </summary>
    public interface IStackServices : IDisposable
    {
        /// <summary>
        /// Opens a project and returns an ISlayerProject service on it.
        /// </summary>
        ISlayerProject OpenProject(string filename, bool convertSchema, int logLevel, SubscriptionCallback subscriptionCallback);

        /// <summary>
        /// Creates an empty project and returns the error code
        /// </summary>
        int CreateProject(string filePath, string projectTitle, string projectDescription, string userName, string userInitials, bool embedSources, int embeddedFileSizeLimitBytes, Dictionary<string,object> optionalArguments);
        
        /// <summary>
        /// Current product version
        /// </summary>
        string VersionString { get; }

        /// <summary>
        /// Product build identifier
        /// </summary>
        string BuildIdentifier { get; }

        /// <summary>
        /// Current product major version
        /// </summary>
        int MajorVersion { get; }

        /// <summary>
        /// Current product minor version
        /// </summary>
        int MinorVersion { get; }

        /// <summary>
        /// Project schema version
        /// </summary>
        string ProjectSchemaVersion { get; }

        /// <summary>
        /// True if the Slayer stack has been started
        /// </summary>
        bool StackStarted { get; }
    }
}
