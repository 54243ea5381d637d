/*
 * Acts as a command-line helper whose exit code reports the result: 0 for success, 1 for failure
 * or unrecognised arguments, 2 for no write access. Main picks a command by argument count and
 * name, either copying a file under a clash-free name or creating a directory. A lone path only
 * probes whether its parent folder accepts a new file. Exceptions escaping a command become exit
 * code 1.
 */
namespace ZENMEREX.NCapture.IE.Utility
{
	using System;
	using System.IO;

	public class Program
	{
		#region Methods

		private static int Main(string[] args)
		{
			try
			{
				if (args.Length > 1)
				{
					var aCommand = args[0];
					// Command names match without regard to case, but a wrong argument count falls
					// through to exit code 1.
					if (string.Equals(aCommand, COMMAND_COPY_FILE, StringComparison.InvariantCultureIgnoreCase) && args.Length == 3)
					{
						var aSource = args[1];
						var aDestination = args[2];
						return CopyFile(aSource, aDestination);
					}
					else if (string.Equals(aCommand, COMMAND_CREATE_DIRECTORY, StringComparison.InvariantCultureIgnoreCase) && args.Length == 2)
					{
						var aDirectory = args[1];
						return CreateDirectory(aDirectory);
					}
					else
					{
						//Unknown
						return ERROR_FAIL_TO_WRITE;
					}
				}
				else if (args.Length == 1)
				{
					var aFolder = args[0];
					// Only the folder containing the argument is probed, so for C:\out\log.txt the
					// test runs in C:\out.
					if (!IsFolderWritable(Path.GetDirectoryName(aFolder)))
					{
						return ERROR_NO_WRITE_ACCESS;
					}
					else
					{
						return SUCCESSFUL;
					}
				}
			}
			catch
			{
				// Unable to write
			}
			// Unknown error
			return ERROR_FAIL_TO_WRITE;
		}

		private static int CopyFile(string aSource, string aDestination)
		{
			// The name is made unique before the write probe, so the probe tests the folder of the
			// final name.
			aDestination = GetUniqueFilename(aDestination);
			if (!IsFolderWritable(Path.GetDirectoryName(aDestination)))
			{
				return ERROR_NO_WRITE_ACCESS;
			}
			File.Copy(aSource, aDestination, true);
			return SUCCESSFUL;
		}

		private static int CreateDirectory(string aDirectory)
		{
			// An existing directory returns success without any write check.
			if (!Directory.Exists(aDirectory))
			{
				try
				{
					Directory.CreateDirectory(aDirectory);
				}
				catch (Exception)
				{
					return ERROR_NO_WRITE_ACCESS;
				}
			}
			return SUCCESSFUL;
		}

		private static string GetUniqueFilename(string aFullPathFileName)
		{
			int aCount = 2;
			string aDirectory = Path.GetDirectoryName(aFullPathFileName);
			string aFilenameNoExtension = Path.GetFileNameWithoutExtension(aFullPathFileName);
			string aExtension = Path.GetExtension(aFullPathFileName);
			string aUniqueFilenameWithPath = aFullPathFileName;
			// If report.txt already exists, this tries report (2).txt, then report (3).txt, and so
			// on until no file has that name.
			while (File.Exists(aUniqueFilenameWithPath))
			{
				aUniqueFilenameWithPath = Path.Combine(aDirectory, aFilenameNoExtension + " (" + aCount + ")" + aExtension);
				aCount++;
			}
			return aUniqueFilenameWithPath;
		}

		public static bool IsFolderWritable(string aFolder)
		{
			var aFilename = Guid.NewGuid().ToString() + ".txt";
			try
			{
				// Creates a GUID-named file with a one-byte buffer that is deleted on close; any
				// failure to create it means the folder is not writable.
				using (File.Create(Path.Combine(aFolder, aFilename), 1, FileOptions.DeleteOnClose))
				{
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		#endregion Methods

		#region Fields

		private const int ERROR_NO_WRITE_ACCESS = 2;
		private const int ERROR_FAIL_TO_WRITE = 1;
		private const int SUCCESSFUL = 0;
		private const string COMMAND_COPY_FILE = "CopyFile";
		private const string COMMAND_CREATE_DIRECTORY = "CreateDirectory";

		#endregion Fields
	}
}
