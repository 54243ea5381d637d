/*
 * Holds user settings as read-write properties: save location, update-check state, licence
 * version, client identifier, coordinate flag and earlier node names. Save stores them and Load
 * reads them back.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System;
    using System.Collections.Generic;


    public interface ISettingsService
    {
        void Save();
        void Load();

        string SaveLocation { get; set; }

        DateTime NextCheckForUpdate { get; set; }

        bool IsNextCheckForUpdateInit { get; set; }

        string SkipUpdateVersion { get; set; }

        string CheckUpdateResponse { get; set; }

        string EndUserLicenseAgreementVersion { get; set; }

        Guid ClientIdentifer { get; set; }

        bool IncludeCoordinate { get; set; }

        List<string> PreviouslyEnteredNodeNames { get; set; }
    }
}
