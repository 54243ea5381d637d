/*
 * Declares one operation that takes a list of business object id strings and a folder id, as a
 * plain overload and a cancellable, progress-reporting one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// User-facing shortcut (.nvs) service
    /// </summary>
    public interface IShortcutService
    {
        Task<CreateShortcutsResult> CreateShortcutsAsync(List<string> businessObjectIds, string folderId);
        Task<CreateShortcutsResult> CreateShortcutsAsync(List<string> businessObjectIds, string folderId, CancellationToken cancellationToken, IProgress<int> progress);
    }
}
