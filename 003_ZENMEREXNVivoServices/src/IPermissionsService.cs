using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Defines methods to examine and set NVivo user permissions. 
    /// </summary>
    public interface IPermissionsService
    {
        /// <summary>
        /// Gets the user's current access level. This method may be invoked without having logged in to the server.
        /// </summary>
        Task<GetUserRoleLevelResult> GetUserRoleLevelAsync();

        /// <summary>
        /// Gets the user's current access level. This method may be invoked without having logged in to the server.
        /// </summary>
        Task<GetUserRoleLevelResult> GetUserRoleLevelAsync(CancellationToken cancellationToken, IProgress<Int32> progress);
        
        /// <summary>
        /// Sets the user's name and initials. This method may be invoked without having logged in to the server.
        /// </summary>
        /// <param name="userName">Name of the User.</param>
        /// <param name="userInitials">Initials of the User.</param>
        /// <returns>Result of operation. Return MESSAGE_P_SETUPREADWRITEPASSWORD, if the permissions already set.
        /// In this case MESSAGE_P_SETADMINREADWRITEPASSWORD need to invoked.</returns>
        Task<SetUserProfileResult> SetUserProfileAsync(String userName, String userInitials);

        /// <summary>
        /// Sets the user's name and initials. This method may be invoked without having logged in to the server.
        /// </summary>
        /// <param name="userName">Name of the User.</param>
        /// <param name="userInitials">Initials of the User.</param>
        /// <returns>Result of operation. Return MESSAGE_P_SETUPREADWRITEPASSWORD, if the permissions already set.
        /// In this case MESSAGE_P_SETADMINREADWRITEPASSWORD need to invoked.</returns>
        Task<SetUserProfileResult> SetUserProfileAsync(String userName, String userInitials, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the read and write password specifications. This method may be invoked without having logged in to the server.
        /// </summary>
        Task<GetPasswordSpecificationsResult> GetPasswordSpecificationsAsync();

        /// <summary>
        /// Gets the read and write password specifications. This method may be invoked without having logged in to the server.
        /// </summary>
        Task<GetPasswordSpecificationsResult> GetPasswordSpecificationsAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Change the access level of the current user.
        /// The project's read/write lock must be open if password is not supplied or empty.
        /// </summary>
        Task<ChangeAccessLevelResult> ChangeAccessLevelAsync(String password);

        /// <summary>
        /// Change the access level of the current user.
        /// The project's read/write lock must be open if password is not supplied or empty.
        /// </summary>
        Task<ChangeAccessLevelResult> ChangeAccessLevelAsync(String password, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Set the read password and hint for a project.
        /// </summary>
        Task<SetReadPasswordResult> SetReadPasswordAsync(String password, String hint);

        /// <summary>
        /// Set the read password and hint for a project.
        /// </summary>
        Task<SetReadPasswordResult> SetReadPasswordAsync(String password, String hint, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Set the write password and hint for a project.
        /// </summary>
        Task<SetWritePasswordResult> SetWritePasswordAsync(String password, String hint);

        /// <summary>
        /// Set the write password and hint for a project.
        /// </summary>
        Task<SetWritePasswordResult> SetWritePasswordAsync(String password, String hint, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Set the read password hint for a project.  No password is required.
        /// </summary>
        Task<SetReadPasswordHintResult> SetReadPasswordHintAsync(String hint);

        /// <summary>
        /// Set the read password hint for a project.  No password is required.
        /// </summary>
        Task<SetReadPasswordHintResult> SetReadPasswordHintAsync(String hint, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Set the write password hint for a project.  No password is required.
        /// </summary>
        Task<SetWritePasswordHintResult> SetWritePasswordHintAsync(String hint);

        /// <summary>
        /// Set the write password hint for a project.  No password is required.
        /// </summary>
        Task<SetWritePasswordHintResult> SetWritePasswordHintAsync(String hint, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Garbage collect any unused access records held in the project.
        /// </summary>
        Task<DropAccessLevelResult> DropAccessLevelAsync();

        /// <summary>
        /// Garbage collect any unused access records held in the project.
        /// </summary>
        Task<DropAccessLevelResult> DropAccessLevelAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Get the write password hint.
        /// </summary>
        Task<GetWritePasswordHintResult> GetWritePasswordHintAsync();

        /// <summary>
        /// Get the write password hint.
        /// </summary>
        Task<GetWritePasswordHintResult> GetWritePasswordHintAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Get the read password hint.  No password is required.
        /// </summary>
        Task<GetReadPasswordHintResult> GetReadPasswordHintAsync();

        /// <summary>
        /// Get the read password hint.  No password is required.
        /// </summary>
        Task<GetReadPasswordHintResult> GetReadPasswordHintAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Returns whether the given password match the project's write password,
        /// takes into account whether the user has supplied the required hint if one is required.
        /// </summary>
        Task<MatchesWritePasswordResult> MatchesWritePasswordAsync(String password);

        /// <summary>
        /// Returns whether the given password match the project's write password,
        /// takes into account whether the user has supplied the required hint if one is required.
        /// </summary>
        Task<MatchesWritePasswordResult> MatchesWritePasswordAsync(String password, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Returns whether the given password match the project's read password,
        /// takes into account whether the user has supplied the required hint if one is required.
        /// </summary>
        Task<MatchesReadPasswordResult> MatchesReadPasswordAsync(String password);

        /// <summary>
        /// Returns whether the given password match the project's read password,
        /// takes into account whether the user has supplied the required hint if one is required.
        /// </summary>
        Task<MatchesReadPasswordResult> MatchesReadPasswordAsync(String password, CancellationToken cancellationToken, IProgress<Int32> progress);
    }
    #endregion
}
