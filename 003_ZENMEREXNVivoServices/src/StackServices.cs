/*
 * Ties the stack's native start and stop to one object. The constructor starts the stack, Dispose
 * stops it, and the _stackStarted flag guards OpenProject and CreateProject in between. Each
 * opened project gets its own SubscriptionManager, whose Callback goes to the native open call.
 * The resulting Slayer receives the project handle, this instance's stack Guid and that manager.
 * The version properties query the native side on every read and are not guarded by the flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Starts the Slayer stack (slayer.dll) and opens projects on it.
    /// </summary>
    public class StackServices : IStackServices
    {
        /// <summary>
        /// A new Guid for each instance, passed to every native open call made here and to each
        /// Slayer built from the result.
        /// </summary>
        private readonly Guid _stackIdentifier = Guid.NewGuid();
        private bool _stackStarted;

        /// <summary>
        /// Starts the stack
        /// </summary>
        public StackServices()
        {
            // Only a return of 0 counts as started; any other code leaves the flag false, so
            // OpenProject and CreateProject throw, and Dispose does not call StopStack.
            _stackStarted = Slayer.StackCommands_StartStack() == 0;
        }

        /// <summary>
        /// Opens a project and returns an ISlayerProject service on it; the engine's error code is in the exception when it cannot.
        /// </summary>
        public ISlayerProject OpenProject(string filename, bool convertSchema, int logLevel, SubscriptionCallback subscriptionCallback)
        {
            ThrowIfNotStarted();
            var subscriptionManager = new SubscriptionManager(subscriptionCallback);
            int errorCode;
            // The manager's Callback goes to the native side, and the same manager is passed on to
            // the Slayer below.
            IntPtr projectId = Slayer.ProjectCommands_OpenProject(filename, convertSchema, logLevel, subscriptionManager.Callback, _stackIdentifier, out errorCode);
            // A zero handle is the only failure this checks; errorCode is read only on this path.
            if (projectId == IntPtr.Zero)
            {
                throw new ExternalException("The project could not be opened: " + filename, errorCode);
            }
            return new Slayer(projectId, _stackIdentifier, subscriptionManager);
        }

        /// <summary>
        /// Creates an empty project and returns the error code
        /// </summary>
        public int CreateProject(string filePath, string projectTitle, string projectDescription, string userName, string userInitials, bool embedSources, int embeddedFileSizeLimitBytes, Dictionary<string, object> optionalArguments)
        {
            ThrowIfNotStarted();
            // A null dictionary is replaced by an empty one, so the native call always gets a
            // converted structure.
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments ?? new Dictionary<string, object>());
            try
            {
                return Slayer.ProjectCommands_CreateProject(filePath, projectTitle, projectDescription, userName, userInitials, embedSources, embeddedFileSizeLimitBytes, temp_optionalArguments);
            }
            finally
            {
                // Runs even if the native call throws, so the converted arguments are freed on
                // every path.
                Conversions.ReleaseDictionary(temp_optionalArguments);
            }
        }

        public string VersionString
        {
            // Read from the native side on each access; none of these properties checks whether
            // the stack is running.
            get { return Slayer.StackCommands_VersionString(); }
        }

        public string BuildIdentifier
        {
            get { return Slayer.StackCommands_BuildIdentifier(); }
        }

        public int MajorVersion
        {
            get { return Slayer.StackCommands_MajorVersion(); }
        }

        public int MinorVersion
        {
            get { return Slayer.StackCommands_MinorVersion(); }
        }

        public string ProjectSchemaVersion
        {
            get { return Slayer.StackCommands_ProjectSchemaVersion(); }
        }

        public bool StackStarted
        {
            get { return _stackStarted; }
        }

        /// <summary>
        /// Stops the stack
        /// </summary>
        public void Dispose()
        {
            if (_stackStarted)
            {
                Slayer.StackCommands_StopStack();
                // Cleared so that a second Dispose does nothing and later calls to OpenProject or
                // CreateProject throw.
                _stackStarted = false;
            }
        }

        private void ThrowIfNotStarted()
        {
            if (!_stackStarted)
            {
                // Also thrown when the stack never started, not only after Dispose.
                throw new ObjectDisposedException(nameof(StackServices));
            }
        }
    }
}
