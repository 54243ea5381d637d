using System;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Save and revert calls. The ...Old members wrap the nv...Old_Async exports, which sit
    /// alongside nvSave_Async.
    /// </summary>
    public interface ITransactionService
    {
        Task<SaveResult> SaveAsync();
        Task<SaveResult> SaveAsync(CancellationToken cancellationToken, IProgress<int> progress);
        Task<SaveOldResult> SaveOldAsync();
        Task<SaveOldResult> SaveOldAsync(CancellationToken cancellationToken, IProgress<int> progress);
        Task<RevertToLastSavePointOldResult> RevertToLastSavePointOldAsync();
        Task<RevertToLastSavePointOldResult> RevertToLastSavePointOldAsync(CancellationToken cancellationToken, IProgress<int> progress);
        Task<AreTransactionsPendingOldResult> AreTransactionsPendingOldAsync();
        Task<AreTransactionsPendingOldResult> AreTransactionsPendingOldAsync(CancellationToken cancellationToken, IProgress<int> progress);
    }
}
