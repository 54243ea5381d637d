using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public interface IUndoService
    {
        /// <summary>
        /// These calls name a change by a ulong revision id. The ...Old calls below take string
        /// transaction ids, and the compiler keeps the two kinds apart.
        /// </summary>
        Task<UndoResult> UndoAsync(ulong revisionId);
        Task<UndoResult> UndoAsync(ulong revisionId, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The whole list goes as one native block, so a group is one request with one completion.
        /// </summary>
        Task<UndoGroupResult> UndoGroupAsync(List<ulong> revisionIds);
        Task<UndoGroupResult> UndoGroupAsync(List<ulong> revisionIds, CancellationToken cancellationToken, IProgress<int> progress);
        Task<UndoOldResult> UndoOldAsync(string transactionId);
        Task<UndoOldResult> UndoOldAsync(string transactionId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<UndoGroupOldResult> UndoGroupOldAsync(List<string> transactionIds);
        Task<UndoGroupOldResult> UndoGroupOldAsync(List<string> transactionIds, CancellationToken cancellationToken, IProgress<int> progress);
        Task<RedoOldResult> RedoOldAsync(string transactionId);
        Task<RedoOldResult> RedoOldAsync(string transactionId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<RedoGroupOldResult> RedoGroupOldAsync(List<string> transactionIds);
        Task<RedoGroupOldResult> RedoGroupOldAsync(List<string> transactionIds, CancellationToken cancellationToken, IProgress<int> progress);
    }
}
