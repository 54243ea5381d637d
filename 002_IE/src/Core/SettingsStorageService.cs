using System.Collections.Generic;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

    /// <summary>
    /// Settings storage service.
    /// </summary>
    public class SettingsStorageService : ISettingsService
    {
        private const string APP_SETTINGS_FILE_NAME = "settings.dat";
        private ApplicationSettingsDTO myApplicationSettings;
        private readonly ISettingsConfigurationService myConfigurationService;
        /// <summary>
        /// Only Save, Load and CheckUpdateResponse take this lock. The other properties read and
        /// write the current settings object without it.
        /// </summary>
        private readonly object myLockObject = new object();

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="aConfigurationService">The <see cref="ISettingsConfigurationService"/> instance.</param>
        public SettingsStorageService(ISettingsConfigurationService aConfigurationService)
        {
            myConfigurationService = aConfigurationService;
            // A new identifier is generated for each instance and replaced only by a successful
            // Load. Until Save writes one, every instance without a readable file gets a different
            // ClientIdentifer.
            myApplicationSettings = new ApplicationSettingsDTO { ClientIdentifer = Guid.NewGuid()};
        }

        /// <summary>
        /// Saves the current settings to disk.
        /// </summary>
        public void Save()
        {
            // Holding the lock stops Load from swapping the settings object while it is being
            // written.
            lock (myLockObject)
            {
                // Failures are swallowed and the caller is not told that nothing was saved.
                try
                {
                    var serializer = new DataContractSerializer(typeof(ApplicationSettingsDTO));
                    // FileMode.Create truncates the existing file before writing.
                    using (Stream inStream = new FileStream(ApplicationSettingsFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        serializer.WriteObject(inStream, myApplicationSettings);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Loads the current settings from disk.
        /// </summary>
        public void Load()
        {
            lock (myLockObject)
            {
                ApplicationSettingsDTO applicationSettings = null;
                try
                {
                    var serializer = new DataContractSerializer(typeof(ApplicationSettingsDTO));
                    using (Stream inStream = new FileStream(ApplicationSettingsFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        applicationSettings = serializer.ReadObject(inStream) as ApplicationSettingsDTO;
                    }
                }
                catch(Exception)
                {
                
                }

                // A failed or mistyped read keeps the current object, including the generated
                // ClientIdentifer.
                if (applicationSettings != null)
                {
                    // The whole object is replaced, so values set on this instance before a
                    // successful Load are discarded.
                    myApplicationSettings = applicationSettings;
                }
            }
        }

        /// <summary>
        /// See <see cref="ISettingsService"/>
        /// </summary>
        public DateTime NextCheckForUpdate
        {
            get { return myApplicationSettings.NextCheckForUpdate; }
            set { myApplicationSettings.NextCheckForUpdate = value; }
        }

       /// <summary>
        /// Gets or sets whether the next check for update date has been initialised.
        /// </summary>
        public bool IsNextCheckForUpdateInit
        {
            // NextCheckForUpdate defaults to DateTime.MinValue, so this flag is what tells an
            // unset date from a stored one.
            get { return myApplicationSettings.NextCheckForUpdateInit; }
            set { myApplicationSettings.NextCheckForUpdateInit = value; }
        }

       /// <summary>
        /// flag whether the user wishes to capture coordinate information
        /// </summary>
        public bool IncludeCoordinate
        {
            get { return myApplicationSettings.IncludeCoordination; }
            set { myApplicationSettings.IncludeCoordination = value; }
        }

       /// <summary>
       /// Gets or sets the update version the user chose to skip.
       /// </summary>
       public string SkipUpdateVersion
       {
           get
           {
               return myApplicationSettings.SkipUpdateVersion;
           }
           set
           {
               myApplicationSettings.SkipUpdateVersion = value;
           }
       }

        /// <summary>
        /// See <see cref="ISettingsService"/>
        /// </summary>
        public string CheckUpdateResponse
        {
            get
            {
                lock (myLockObject)
                {
                    return myApplicationSettings.CheckUpdateResponse;
                }
            }
            set
            {
                lock (myLockObject)
                {
                    myApplicationSettings.CheckUpdateResponse = value;
                } 
            }
        }

        /// <summary>
        /// The last selected save location for nVivo intermediate file by the user.
        /// </summary>
        public string SaveLocation
        {
            get { return myApplicationSettings.SaveLocation; }
            set { myApplicationSettings.SaveLocation = value; }
        }

        /// <summary>
        /// See <see cref="ISettingsService"/>
        /// </summary>
        public Guid ClientIdentifer
        {
            get { return myApplicationSettings.ClientIdentifer; }
            set { myApplicationSettings.ClientIdentifer = value; }
        }

        /// <summary>
        /// See <see cref="ISettingsService"/>
        /// </summary>
        public string EndUserLicenseAgreementVersion
        {
            get { return myApplicationSettings.EndUserLicenseAgreementVersion; }
            set { myApplicationSettings.EndUserLicenseAgreementVersion = value; }
        }

        /// <summary>
        /// See <see cref="ISettingsService"/>
        /// </summary>
        public List<string> PreviouslyEnteredNodeNames
        {
            get
            {
                // The getter never returns null. Assigning null is allowed, and the next read
                // replaces it with an empty list that is then saved.
                if(myApplicationSettings.PreviouslyEnteredNodeNames==null)
                    myApplicationSettings.PreviouslyEnteredNodeNames=new List<string>();
                return myApplicationSettings.PreviouslyEnteredNodeNames; 
            }
            set { myApplicationSettings.PreviouslyEnteredNodeNames = value; }
        }

        private string ApplicationSettingsFilePath
        {
            get { return Path.Combine(myConfigurationService.ApplicationSettingsPath, APP_SETTINGS_FILE_NAME); }
        }

        /// <summary>
        /// Represents the application settings storage type. Serializable to allow saving to file.
        /// </summary>
        [Serializable]
        private class ApplicationSettingsDTO
        {
            /// <summary>
            /// The last selected save location for nVivo intermediate file by the user.
            /// </summary>
            public string SaveLocation { get; set; }

            /// <summary>
            /// The next check for update date.
            /// </summary>
            public DateTime NextCheckForUpdate { get; set; }

            /// <summary>
            /// Because the type is [Serializable], DataContractSerializer writes its fields.
            /// Renaming or retyping any property changes the stored data, so older files fail to
            /// load and defaults remain.
            /// </summary>
            public bool NextCheckForUpdateInit { get; set; }

            public string SkipUpdateVersion { get; set; }

            public string CheckUpdateResponse { get; set; }

            /// <summary>
            /// When set, this is not needed first time random signature can be used as salt,
            /// when identifier exists it should be used to validate the salt of the encryption.
            /// </summary>
            /// <remarks>Added Friday 12th April - 2013</remarks>
            public Guid ClientIdentifer { get; set; }

            /// <summary>
            /// Gets or sets the end user license agreement version user has agreed to
            /// </summary>
            public string EndUserLicenseAgreementVersion { get; set; }

            /// <summary>
            /// Whether the user wishes to capture coordinate information.
            /// </summary>
            public bool IncludeCoordination { get; set; }

            /// <summary>
            /// previously entered node names
            /// </summary>
            public List<string> PreviouslyEnteredNodeNames { get; set; }
        }
    }
}
