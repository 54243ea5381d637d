using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Test calls implemented by Slayer, with the same request shape as the project services: an
    /// optional token and progress.
    /// </summary>
    public interface ITestService
    {
        Task<TestGenericResult> TestGenericAsync(object value);
        Task<TestGenericResult> TestGenericAsync(object value, CancellationToken cancellationToken, IProgress<int> progress);
        Task<TestDictionaryResult> TestDictionaryAsync(Dictionary<string, object> dictionary);
        Task<TestDictionaryResult> TestDictionaryAsync(Dictionary<string, object> dictionary, CancellationToken cancellationToken, IProgress<int> progress);
        Task<LongRunningCallResult> LongRunningCallAsync();
        Task<LongRunningCallResult> LongRunningCallAsync(CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// delaySeconds is a signed int, and these declarations pass zero and negative values
        /// through unchanged.
        /// </summary>
        Task<LongRunningWriteCallResult> LongRunningWriteCallAsync(int delaySeconds);
        Task<LongRunningWriteCallResult> LongRunningWriteCallAsync(int delaySeconds, CancellationToken cancellationToken, IProgress<int> progress);
        Task<UnimplementedCallResult> UnimplementedCallAsync();
        Task<UnimplementedCallResult> UnimplementedCallAsync(CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The parameters match nvArgumentValidations_Async one for one. stringArray becomes a
        /// single native pointer, and uintrestarray keeps its unsigned 32-bit type across the
        /// boundary.
        /// </summary>
        Task<ArgumentValidationsResult> ArgumentValidationsAsync(int intValue1, string stringValue1, string stringValue2, string stringValue3, List<string> stringArray, int intrestarray, uint uintrestarray);
        Task<ArgumentValidationsResult> ArgumentValidationsAsync(int intValue1, string stringValue1, string stringValue2, string stringValue3, List<string> stringArray, int intrestarray, uint uintrestarray, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetCurrentStructureAsDotFileResult> GetCurrentStructureAsDotFileAsync();
        Task<GetCurrentStructureAsDotFileResult> GetCurrentStructureAsDotFileAsync(CancellationToken cancellationToken, IProgress<int> progress);
    }
}
