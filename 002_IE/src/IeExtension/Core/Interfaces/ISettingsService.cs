using System.Collections.Generic;

namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System;

    /// <summary>
    /// SettingsStorageService adds Load and Save outside this interface. Changes made through it
    /// are persisted only when Save is called on the implementation.
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Gets or sets the next check for update date.
        /// </summary>
        DateTime NextCheckForUpdate { get; set; }
        
        /// <summary>
        /// Pairs with NextCheckForUpdate, whose DateTime default cannot show whether a date was
        /// ever set.
        /// </summary>
        bool IsNextCheckForUpdateInit { get; set; }

        /// <summary>
        /// Gets or sets the check for update response.
        /// </summary>
        string CheckUpdateResponse { get; set; }

        /// <summary>
        /// When set, this is not needed first time random signature can be used as salt,
        /// when identifier exists it should be used to validate the salt of the encryption.
        /// </summary>
        /// <remarks>Added Friday 12th April - 2013</remarks>
        Guid ClientIdentifer { get; set; }

        /// <summary>
        /// Gets or sets the end user license agreement version user has agreed to
        /// </summary>
        string EndUserLicenseAgreementVersion { get; set; }

        /// <summary>
        /// dictionary of previously entered node names
        /// </summary>
        List<string> PreviouslyEnteredNodeNames { get; set; } 

        /// <summary>
        /// flag whether the user wishes to capture coordinate information
        /// </summary>
        bool IncludeCoordinate { get; set; }
    }
}
