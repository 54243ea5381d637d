/*
 * Gives the per-user folder where the extension keeps its settings, under the roaming application
 * data directory.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.IO;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

    public class SettingsConfigurationService : ISettingsConfigurationService
    {
        private static readonly String ZENMEREX_NCAPTURE_FOLDER_NAME = Path.Combine("ZENMEREX_International", "NCapture");

        public String ApplicationSettingsPath
        {
            get
            {
                // Each read rebuilds the path and tries to create the folder if it is missing. A
                // failure to create it is swallowed, and the path is returned anyway.
                string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ZENMEREX_NCAPTURE_FOLDER_NAME);

                if (!Directory.Exists(folderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    catch 
                    {
                        //ignored
                    }
                }

                return folderPath;
            }
        }
    }
}
