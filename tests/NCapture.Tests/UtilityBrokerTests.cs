/*
 * Runs the broker executable found next to the test assembly as a child process, then checks its
 * exit code and its effect on files. A single quoted folder path is a write check. A quoted
 * command name followed by quoted paths runs that command. Each test gets its own empty temp
 * folder, created in the constructor and deleted recursively in Dispose.
 */
namespace ZENMEREX.NCapture.Tests
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using Xunit;

	/// <summary>
	/// The 001 broker program, started as a process as the add-on starts it.
	/// </summary>
	public class UtilityBrokerTests : IDisposable
	{
		/// <summary>
		/// xUnit creates one instance per test, so the fresh GUID gives each test its own folder.
		/// </summary>
		private readonly string aRoot = Path.Combine(Path.GetTempPath(), "broker-" + Guid.NewGuid().ToString("N"));

		public UtilityBrokerTests()
		{
			Directory.CreateDirectory(aRoot);
		}

		public void Dispose()
		{
			Directory.Delete(aRoot, true);
		}

		/// <summary>
		/// Starts the executable directly rather than through the shell, blocks until it exits, and
		/// returns its exit code.
		/// </summary>
		private static int Run(string aArguments)
		{
			var aDirectory = Path.GetDirectoryName(typeof(UtilityBrokerTests).Assembly.Location);
			var aStartInfo = new ProcessStartInfo(Path.Combine(aDirectory, "ZENMEREX.NCapture.IE.Utility.exe"), aArguments) { UseShellExecute = false };
			using (var aProcess = Process.Start(aStartInfo))
			{
				aProcess.WaitForExit();
				return aProcess.ExitCode;
			}
		}

		[Fact]
		public void FolderWriteCheckTellsWritableFromNot()
		{
			// The trailing separator is part of the argument. An existing folder yields 0 and a
			// nonexistent one yields 2.
			Assert.Equal(0, Run("\"" + aRoot + Path.DirectorySeparatorChar + "\""));
			Assert.Equal(2, Run("\"" + Path.Combine(aRoot, "missing") + Path.DirectorySeparatorChar + "\""));
		}

		[Fact]
		public void CopyFileOntoAnExistingNameKeepsBoth()
		{
			var aSource = Path.Combine(aRoot, "source.nvcx");
			var aDestination = Path.Combine(Directory.CreateDirectory(Path.Combine(aRoot, "out")).FullName, "page.nvcx");
			File.WriteAllText(aSource, "new");
			File.WriteAllText(aDestination, "old");

			Assert.Equal(0, Run(string.Format("\"CopyFile\" \"{0}\" \"{1}\"", aSource, aDestination)));

			Assert.Equal("old", File.ReadAllText(aDestination));
			// The existing file is not overwritten. It keeps "old", and the new content lands
			// under the same name with " (2)" before the extension.
			Assert.Equal("new", File.ReadAllText(Path.Combine(aRoot, "out", "page (2).nvcx")));
		}

		[Fact]
		public void CreateDirectoryMakesTheNestedFolder()
		{
			var aFolder = Path.Combine(aRoot, "a", "b");

			Assert.Equal(0, Run(string.Format("\"CreateDirectory\" \"{0}\"", aFolder)));

			Assert.True(Directory.Exists(aFolder));
		}

		[Fact]
		public void UnknownCommandFails()
		{
			// A command name the broker does not accept exits with 1.
			Assert.Equal(1, Run("\"Delete\" \"" + aRoot + "\""));
		}
	}
}
