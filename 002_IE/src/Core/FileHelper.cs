using System.Reflection;
using ZENMEREX.NCapture.IE.Extension.NativeMethods;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.Diagnostics;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Provides helper functions related to disk operations.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Defines the constant for maximum full path filename length.
        /// Need this because the original Constants class in ZENMEREX.Interface.Win32 use Administrator permission
        /// to access the value "MaxFullPathFilenameLength", which causes UnauthorizedAccessException.
        /// </summary>
        public const int MAX_FULL_PATH_FILENAME_LENGTH = 256;

        /// <summary>
        /// Restricted to 248 chars due to Microsoft Media Player. Other windows player maybe support 256 chars (now unknow)
        /// Source: http://support.microsoft.com/kb/205057/en-us (http://blogs.msdn.com/b/pathname/archive/2007/10/21/why-is-the-maximum-path-length-limited-to-248-characters-when-.net-and-windows-media-player-supports-256.aspx)
        /// </summary>
        public const int MAX_PATH_LENGTH = 248;

        /// <summary>
        /// The length of the file extension.
        /// </summary>
        /// <remarks>
        /// .xxxx length = 5
        /// </remarks>
        public const int FILE_EXTENSION_LENGTH = 5;

        /// <summary>
        /// The length require to append the date time in the filename
        /// </summary>
        /// <remarks>
        /// yyyy MM dd "-" HH mm ss length = 20
        /// e.g. 2012 09 06 - 15 32 18
        /// </remarks>
        public const int DATE_TIME_LENGTH = 20;

        /// <summary>
        /// The length for the folder separator. Usually 1 for backslash "\" (Windows).
        /// </summary>
        public const int FOLDER_SEPARATOR = 1; // Folder separator = "\"

        /// <summary>
        /// When the filename generated is the same as other file, a unique char will be append
        /// at the end of the filename, e.g. filename (2).ext
        /// </summary>
        /// <remarks>
        /// The char take (2) max 5 chars
        /// </remarks>
        public const int UNIQUE_FILE_LENGTH = 5;

        /// <summary>
        /// Folder for the NCapture temporary exported files, relative to the local low folder,
        /// so that it can be shared between IE instances running with different write permissions.
        /// </summary>
        public static readonly string EXPORT_TEMP_DIRECTORY = Path.DirectorySeparatorChar + Path.Combine("Temp", "Export");

        /// <summary>
        /// The "Resource" folder inside the TEMP folder.
        /// This is a special folder, for storing temporary resource files 
        /// which will only be use within the current session of NCapture.
        /// </summary>
        public static readonly string RESOURCE_TEMP_DIRECTORY = Path.Combine(Path.GetTempPath(), "Resource");

        /// <summary>
        /// Name of ncapture utility process
        /// </summary>
        public const string NCAPTURE_UTILITY_FILENAME = "ZENMEREX.NCapture.IE.Utility.exe";

        /// <summary>
        /// The file extension for intermediate file of NCapture.
        /// </summary>
        public const string INTERMEDIATE_FILE_EXTENSION = ".nvcx";

        /// <summary>
        /// Process exit code for no write access
        /// </summary>
        public const int ERROR_NO_WRITE_ACCESS = 2;

        /// <summary>
        /// Process exit code for successful run
        /// </summary>
        public const int SUCCESSFUL = 0;

        /// <summary>
        /// Command parameter for broker process to copy file
        /// </summary>
        public const string COMMAND_COPY_FILE = "CopyFile";

        /// <summary>
        /// Command parameter for broker process to create folder
        /// </summary>
        public const string COMMAND_CREATE_DIRECTORY = "CreateDirectory";

        /// <summary>
        /// Returns the unique filename by checking whether the file exist in the location, 
        /// then suffix the filename with a incremental number.
        /// If the file is not exist, the input filename is returned.
        /// </summary>
        /// <param name="aFullPathFileName">The filename to use for validation. Suffixed the new unique filename when it is exist.</param>
        /// <returns>The new unique filename if the input filename is existed in the same folder.
        /// The aFullPathFileName is returned if the file is not exist.</returns>
        public static string GetUniqueFilename(string aFullPathFileName)
        {
            // Suffixes start at 2, so the first clash yields "name (2).ext", read as the second
            // file of that name.
            int counter = 2;
            string path;

            // Path.GetDirectoryName can throw PathTooLongException for an overlong path; the
            // fallback shortens the filename and retries.
            try
            {
                path = Path.GetDirectoryName(aFullPathFileName);
            }
            catch (PathTooLongException)
            { 
                // The shortened path keeps the folder and trims the filename so that a " (n)"
                // suffix still fits within 256 chars.
                aFullPathFileName = ConcatTooLongFilePath(aFullPathFileName);
                //If return path is null or empty meaning the original path is not valid
                if(String.IsNullOrEmpty(aFullPathFileName))
                {
                    // An empty result means the folder alone leaves no room for a filename, so no
                    // unique name can be made.
                    return String.Empty;
                }
                path = Path.GetDirectoryName(aFullPathFileName);
            }

            string filename = Path.GetFileNameWithoutExtension(aFullPathFileName);
            string extension = Path.GetExtension(aFullPathFileName);
            // Rebuilt from its parts so the first probe and the numbered probes below produce
            // names in the same form.
            string value = Path.Combine(path, filename + extension);
            // Probes the disk once per number until a free name turns up, with no upper bound.
            // E.g. if "C:\a\b.txt" and "C:\a\b (2).txt" exist, the result is "C:\a\b (3).txt". The
            // name is free only at the moment of the check; nothing reserves it.
            while (File.Exists(value))
            {
                value = Path.Combine(path, filename + " (" + counter.ToString(CultureInfo.InvariantCulture) + ")" + extension);
                ++counter;
            }
            return value;
        }

        public static string ConcatTooLongFilePath(string aFullPathFileName)
        {
            string dir = String.Empty;
            string concatenatedPath = aFullPathFileName;
            try
            {
                // Splits on backslash only, so forward slashes stay inside a segment. With no
                // backslash the whole input is the filename and dir stays empty.
                string[] arr = concatenatedPath.Split(new char[] { '\\' });
                string filename = arr[(arr.Length) - 1];
                for (int i = 0; i < arr.Length - 1; i++)
                {
                    // Every folder segment is put back with its trailing backslash, so dir +
                    // filename needs no extra separator.
                    dir = dir + arr[i] + "\\";
                }
                // Reserves UNIQUE_FILE_LENGTH chars for a later " (n)" suffix from
                // GetUniqueFilename.
                int totalLength = dir.Length + UNIQUE_FILE_LENGTH;
                // E.g. a 200 char dir leaves 256 - (200 + 5) = 51 chars for the filename.
                int filenameMaxLength = MAX_FULL_PATH_FILENAME_LENGTH - totalLength;
                string value = String.Empty;
                if (filenameMaxLength > 0)
                {
                    if (filename.Length > filenameMaxLength)
                    {
                        // Keeps the end of the filename, so the extension survives and the start
                        // is cut. A 60 char name with a limit of 51 loses its first 9 chars.
                        filename = filename.Substring(filename.Length - filenameMaxLength);
                    }
                    concatenatedPath = dir + filename;
                }
                else
                {
                    // An empty string tells the caller the folder is too long to hold any
                    // filename.
                    return value;
                }
            }
            catch
            {
                // Any failure while splitting or trimming also yields an empty string, which
                // callers read as an invalid path.
                concatenatedPath = String.Empty;
            }
            return concatenatedPath;
        }

        /// <summary>
        /// Validates the length of the input folder along against the file date time.
        /// Returns true if the input folder is too long for file date time, otherwise returns false.
        /// </summary>
        /// <param name="aFolder">The folder to test.</param>
        /// <returns>Returns true if the folder is too long for adding file date time, otherwise returns false.</returns>
        public static bool IsPathTooLong(string aFolder)
        {
            // A null or empty folder is never reported as too long.
            if (!String.IsNullOrEmpty(aFolder))
            {
                // Shortest full path a generated file can take: folder, separator, date time,
                // extension and room for a " (n)" suffix. E.g. a 200 char folder gives 200 + 20 +
                // 5 + 1 + 5 = 231, under 256, so it fits; from 225 chars on, the sum reaches 256
                // and the folder counts as too long.
                int filenameMinLength = aFolder.Length + DATE_TIME_LENGTH + FILE_EXTENSION_LENGTH + FOLDER_SEPARATOR + UNIQUE_FILE_LENGTH;

                //Return true if the folder path length, excluding filename, is 248 chars or more, otherwise false.
                if (aFolder.Length >= MAX_PATH_LENGTH)
                {
                    return true;
                }

                //Return true if the entire filename will be too long, otherwise false.
                if (MAX_FULL_PATH_FILENAME_LENGTH - filenameMinLength <= 0)
                {
                    return true;
                }
            }
            //Return false if the input folder is empty.
            return false;
        }

        /// <summary>
        /// Check if the specified folder path in writeable, using the utility process.
        /// </summary>
        /// <param name="aFolderPath">Path of the folder to test.</param>
        /// <param name="aCreateFolder">
        /// Create folder if true.
        /// Caution: If true, this will create the folder in the location, if directory not exist.
        /// The input path will be created even if the write access is not available!
        /// </param>
        /// <param name="aMessage">Output the error message if there is any, otherwise empty string.</param>
        /// <returns>True if the folder is writeable, otherwise false.</returns>
        public static bool IsFolderWriteable(string aFolderPath, bool aCreateFolder, out String aMessage)
        {
            if (aCreateFolder)
            {
                // Runs before the check so the utility tests a folder that exists; its exit code
                // is not consulted, and the check below alone decides the result.
                CreateFolder(aFolderPath);
            }

            Process process = new Process();
            var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The utility is expected in the same folder as this assembly.
            process.StartInfo.FileName = Path.Combine(directory, NCAPTURE_UTILITY_FILENAME);
            // the broker checks the folder its argument ends in: a trailing '/' is a separator on Windows and here, and leaves the closing quote unescaped
            process.StartInfo.Arguments = String.Format("\"{0}/\"", aFolderPath);
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            // Blocks the caller until the utility exits; there is no timeout.
            process.WaitForExit();

            // 0 means writable and ERROR_NO_WRITE_ACCESS means denied; any other code is reported
            // as a generic write failure.
            if (process.ExitCode == SUCCESSFUL)
            {
                aMessage = string.Empty;
                return true;
            }

            if (process.ExitCode == ERROR_NO_WRITE_ACCESS)
            {
                // The resource text is followed directly by the folder path, with no separator
                // added here.
                aMessage = Properties.Resources.CollectorForm_NoWriteAccess + aFolderPath;
            }
            else
            {
                aMessage = Properties.Resources.CollectorForm_FailWriting + aFolderPath;
            }
            return false;
        }

        /// <summary>
        /// execute broker process to creaet folder
        /// </summary>
        /// <param name="aFolder">folder to create</param>
        /// <returns>process exit code</returns>
        public static int CreateFolder(string aFolder)
        {
            Process process = new Process();
            var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            process.StartInfo.FileName = Path.Combine(directory, NCAPTURE_UTILITY_FILENAME);
            // Each argument is quoted so paths with spaces reach the utility as one argument; the
            // command name comes first.
            process.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\"", COMMAND_CREATE_DIRECTORY, aFolder);
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            process.WaitForExit();
            return process.ExitCode;
        }
    
        /// <summary>
        /// Copy file from GettTempPath (Low integrity level) to the destination that required Medium integrity level 
        /// </summary>
        /// <param name="aSource">path of the source file</param>
        /// <param name="aDestination">path of the destination file</param>
        /// <returns>process exit code</returns>
        public static int CopyUsingBrokerProcess(string aSource, string aDestination)
        {
            Process process = new Process();
            var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            process.StartInfo.FileName = Path.Combine(directory, NCAPTURE_UTILITY_FILENAME);
            // The utility takes the command, then the source, then the destination, in this order.
            process.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\"", COMMAND_COPY_FILE, aSource, aDestination);
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>
        /// Replaces any characters in the given filename that can't be used in windows filename with the '~' character.
        /// </summary>
        /// <param name="aFileName">The filename to correct</param>
        /// <returns>The valid filename.</returns>
        public static string MakeFileNameValid(string aFileName)
        {
            // Each character is swapped one for one, so the length never changes and length checks
            // made earlier still hold. E.g. "a:b/c" becomes "a~b~c".
            StringBuilder sb = new StringBuilder(aFileName);
            // replace characters that can't be used in windows filename
            sb.Replace('\\', '~');
            sb.Replace('?', '~');
            sb.Replace('|', '~');
            sb.Replace('<', '~');
            sb.Replace('>', '~');
            sb.Replace(':', '~');
            sb.Replace('/', '~');
            sb.Replace('*', '~');
            sb.Replace('"', '~');
            sb.Replace('\t', '~');
            sb.Replace('\n', '~');
            sb.Replace('\r', '~');

            return sb.ToString();
        }

        /// <summary>
        /// Returns the path for exporting file that need to copy to Medium integrity level.
        /// </summary>
        /// <returns>The path for storing exported file by user, e.g. %LOCALAPPDATA%Low\\Temp\\Export</returns>
        public static string GetExportTempDirectory()
        {
            var folderPath = Shell32.GetLocalLowPath();
            // EXPORT_TEMP_DIRECTORY begins with a separator, so it is appended by plain
            // concatenation; Path.Combine would treat it as rooted and drop the local low folder.
            // When that folder can't be found, an empty string is returned and nothing is created.
            return (!String.IsNullOrEmpty(folderPath)) ? CreateTempDirectory(folderPath + EXPORT_TEMP_DIRECTORY) : String.Empty;
        }

        public static string GetResourceTempDirectory()
        {
            return CreateTempDirectory(RESOURCE_TEMP_DIRECTORY);
        }

        private static string CreateTempDirectory(string aPath)
        {
            if (!Directory.Exists(aPath))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(aPath);
            }
            return aPath;
        }

        private static void DeleteFiles(string aFolder)
        {
            if (!Directory.Exists(aFolder))
            {
                return;
            }
            // Only files directly in the folder are deleted; subfolders and their contents are
            // left.
            string[] files = Directory.GetFiles(aFolder);
            foreach (var file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                    //Some files needs time to close, so will fail to delete. Ignore this.
                }
            }
        }

        public static void CleanResourceTempDirectory()
        {
            DeleteFiles(RESOURCE_TEMP_DIRECTORY);
        }

        public static void CleanExportTempDirectory()
        {
            var folderPath = Shell32.GetLocalLowPath();
            if (!String.IsNullOrEmpty(folderPath))
            {
                // Built the same way as in GetExportTempDirectory, so both address the same
                // folder.
                DeleteFiles(folderPath + EXPORT_TEMP_DIRECTORY);
            }
        }
    }
}
