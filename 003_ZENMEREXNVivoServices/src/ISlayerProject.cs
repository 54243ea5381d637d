/*
 * Gathers the listed service interfaces, their event and IDisposable into one type, which
 * IStackServices.OpenProject returns.
 */
using System;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Facade interface for all Slayer WCF services
    /// </summary>
    public interface ISlayerProject : IClassificationService, IContainerService, IFolderService, IFrameworkMatrixService,
    ILoggingService, INodeService, IPermissionsService, IPretzelService, IProjectService,
    IQueryService, IShortcutService, ISourceService, ISubscriptionService, ITestService,
    ITransactionService, IUndoService, IServiceEvents, IDisposable
    {
        /// <summary>
        /// Close sits beside the inherited Dispose, and this contract sets no order between them.
        /// </summary>
        void Close();
    }
}
