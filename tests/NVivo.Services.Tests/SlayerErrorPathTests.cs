/*
 * Checks three behaviours the async wrappers share. An engine error code arrives in ErrorCode with
 * the payload fields left null. A token cancelled before the call makes the returned task end as
 * canceled. Progress values are passed to the caller's reporter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZENMEREX.NVivo.Services;
using static NVivo.Services.Tests.TestProject;

namespace NVivo.Services.Tests
{
	/// <summary>
	/// The paths the wrappers rest on: engine error codes, cancellation and progress.
	/// </summary>
	public class SlayerErrorPathTests
	{
		/// <summary>
		/// Reports on the engine's thread, as the engine calls it (a posting progress would report later).
		/// </summary>
		private sealed class Report : ZENMEREX.NVivo.Services.IProgress<int>
		{
			/// <summary>
			/// Collects each reported value in order. The list is read only after the awaited call
			/// has finished.
			/// </summary>
			public readonly List<int> Values = new List<int>();

			void ZENMEREX.NVivo.Services.IProgress<int>.Report(int value) => Values.Add(value);
		}

		[Fact]
		public async Task EngineErrorCodeReachesErrorCodeWithEmptyPayload()
		{
			using (var t = new TestProject())
			{
				var result = await t.Project.GetNodePropertiesAsync(Guid.NewGuid().ToString());
				Assert.Equal(2, result.ErrorCode);
				Assert.Null(result.nodeProperties);
				Assert.Null(result.assignedClassification);
			}
		}

		[Fact]
		public async Task CancelledTokenCancelsTheTask()
		{
			using (var t = new TestProject())
			using (var cancel = new CancellationTokenSource())
			{
				// Cancelling before the call starts means the task must end canceled rather than
				// complete with a result.
				cancel.Cancel();
				var task = t.Project.GetProjectTitleAsync(cancel.Token, null);
				await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
				Assert.True(task.IsCanceled);
			}
		}

		[Fact]
		public async Task ProgressReachesTheCaller()
		{
			using (var t = new TestProject())
			{
				var report = new Report();
				var result = await t.Project.GetFolderContentsAsync(Internals, 0, CancellationToken.None, report);
				Assert.Equal(0, result.ErrorCode);
				// This folder listing is expected to report exactly once, with 100.
				Assert.Equal(new[] { 100 }, report.Values);
			}
		}
	}
}
