/*
 * Drives one NCapture dialog for the page a browser shows. Execute reloads settings and stored
 * credentials, checks for a product update at most once per interval, offers the collectors whose
 * CanCollect accepts the page and shows the view modally. The view's capture event starts a
 * BackgroundWorker whose DoWork runs the chosen collector into a temporary package and has the
 * broker process copy it to the output folder. The completion handler saves credentials, cleans
 * up, reports failures or empty results, and on success stores the user's choices and closes the
 * view. myIsActive keeps a second Execute from opening another dialog meanwhile.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Newtonsoft.Json;

    using SHDocVw;

    using ZENMEREX.NCapture.IE.Extension.Collector.Document;
    using ZENMEREX.NCapture.IE.Extension.Collector.Facebook;
    using ZENMEREX.NCapture.IE.Extension.Collector.Twitter;
    using ZENMEREX.NCapture.IE.Extension.Collector.WebPage;
    using ZENMEREX.NCapture.IE.Extension.Core.DTO;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Forms;
    using ZENMEREX.NCapture.IE.Extension.Properties;

    /// <summary>
    /// Runs one NCapture dialog: offers the collectors that can collect the page, collects the chosen one
    /// on a background worker into a package and hands the package to the broker to copy it to the chosen folder.
    /// </summary>
    public class WebDataController
    {
        #region constants

        /// <summary>
        /// The version of the end user license agreement the user must have accepted before capturing.
        /// </summary>
        public const string END_USER_LICENSE_AGREEMENT_VERSION = "1.0";

        /// <summary>
        /// The days from one check for a product update to the next.
        /// </summary>
        public const int UPDATE_CHECK_INTERVAL_DAYS = 7;

        #endregion constants

        #region fields

        /// <summary>
        /// HandleCollectData, which runs on the worker thread, never touches the view; progress
        /// reaches it through HandleProgressChanged.
        /// </summary>
        private readonly IWebDataCollectorView myView;

        private readonly IAuthenticationProvider myAuthenticationProvider;

        /// <summary>
        /// Runs one capture at a time: HandleCaptureData starts nothing while it is busy, and its
        /// busy state also keeps the controller active after the dialog closes.
        /// </summary>
        private readonly BackgroundWorker myWorker;

        /// <summary>
        /// Built over the worker and handed to every collector through CollectData, and to the
        /// Facebook collector at creation as well.
        /// </summary>
        private readonly INotificationToken myNotificationToken;

        /// <summary>
        /// Set by Execute on the UI thread and read by HandleCollectData on the worker thread, so a
        /// capture uses the page of the Execute that opened the dialog.
        /// </summary>
        private BrowserContext myContext;

        /// <summary>
        /// May be null, in which case no refresh follows a capture.
        /// </summary>
        private InternetExplorer myBrowserInstance;

        /// <summary>
        /// True from Execute until a successful capture closes the view, or until the modal view
        /// returns with no capture running.
        /// </summary>
        private bool myIsActive;

        /// <summary>
        /// Written through the out argument of CollectData on the worker thread, then read and
        /// reset in the completion handler.
        /// </summary>
        private bool myIsRefreshRequired;

        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the WebDataController class with the NCapture dialog.
        /// </summary>
        public WebDataController()
            : this(new CollectorForm(), new WebAuthenticationProvider())
        {
        }

        /// <summary>
        /// Initializes a new instance of the WebDataController class.
        /// </summary>
        /// <param name="aView">The view the user chooses and follows the capture in.</param>
        /// <param name="anAuthenticationProvider">The sign-in the collectors use.</param>
        public WebDataController(IWebDataCollectorView aView, IAuthenticationProvider anAuthenticationProvider)
        {
            myView = aView;
            myAuthenticationProvider = anAuthenticationProvider;

            // Progress reporting is needed for HandleProgressChanged to be raised, and
            // cancellation support for HandleRunningCollectionCancelled, since CancelAsync throws
            // InvalidOperationException on a worker without it.
            myWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            myWorker.DoWork += HandleCollectData;
            myWorker.ProgressChanged += HandleProgressChanged;
            myWorker.RunWorkerCompleted += HandleCollectDataCompleted;
            myNotificationToken = new NotificationToken(myWorker);

            myView.OnCaptureData += HandleCaptureData;
            myView.OnCaptureCancelled += HandleCaptureCancelled;
            myView.OnRunningCollectionCancelled += HandleRunningCollectionCancelled;
            myView.OnEndUserLicenseAgreementAcceptance += HandleEndUserLicenseAgreementAcceptance;
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Shows the NCapture dialog for the page the browser shows.
        /// </summary>
        /// <param name="aContext">The page.</param>
        /// <param name="aBrowserInstance">The browser.</param>
        public void Execute(BrowserContext aContext, InternetExplorer aBrowserInstance)
        {
            // A repeated call while a dialog is open only raises the existing form; the new
            // context and browser are ignored.
            if (myIsActive)
            {
                myView.BringFormToFront();
                return;
            }

            myIsActive = true;
            myContext = aContext;
            myBrowserInstance = aBrowserInstance;

            // Settings and credentials are reloaded on every open, so the dialog starts from what
            // was last saved.
            ISettingsService settings = LocalServices.Instance.SettingsStorageService;
            settings.Load();
            LocalServices.Instance.CredentialStorageService.Load();
            CheckForProductUpdate();

            // A fresh set of collectors is made each time and filtered by the page; their order in
            // CreateCollectors decides the default selection, and with none accepted
            // SelectedCollector is null and capture requests do nothing.
            List<IDataCollector> collectors = CreateCollectors().Where(c => c.CanCollect(aContext)).ToList();

            // The title falls back to an untitled name, and the output folder to My Documents when
            // no save location is stored.
            var properties = new CapturedDataProperties(collectors)
                                 {
                                     Context = aContext,
                                     SourceName = aContext.HtmlDocument != null && !string.IsNullOrEmpty(aContext.HtmlDocument.Title) ? aContext.HtmlDocument.Title : Resources.SourceName_Untitled,
                                     OutputPath = !string.IsNullOrEmpty(settings.SaveLocation) ? settings.SaveLocation : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                                     IncludeCoordinates = settings.IncludeCoordinate,
                                     SelectedCollector = collectors.FirstOrDefault()
                                 };

            myView.Collectors = collectors;
            myView.DataProperties = properties;
            myView.HasAgreeToEndUserLicense = IsEndUserLicenseAgreementAccepted();

            try
            {
                myView.ShowAsModal();
            }
            finally
            {
                // When the modal view returns, the controller stays active only if a capture is
                // still running on the worker.
                myIsActive = myWorker.IsBusy;
            }
        }

        /// <summary>
        /// Gets whether the dialog is open or a capture still runs.
        /// </summary>
        /// <returns>True while the controller is in use.</returns>
        public bool IsWebControllerActive()
        {
            return myIsActive || myWorker.IsBusy;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Lazily yields a new instance of each collector. Only the Facebook collector is given the
        /// provider and token at creation; the others receive them through CollectData.
        /// </summary>
        private IEnumerable<IDataCollector> CreateCollectors()
        {
            yield return new WebPageCollector();
            yield return new ArticleCollector();
            yield return new DocumentCollector();
            yield return new FacebookDataCollector { AuthenticationProvider = myAuthenticationProvider, NotificationToken = myNotificationToken };
            yield return new TwitterDataCollector(true);
            yield return new TwitterDataCollector(false);
        }

        private void CheckForProductUpdate()
        {
            ISettingsService settings = LocalServices.Instance.SettingsStorageService;
            // Skips the check until the stored time has passed: after a check, no new check runs
            // for seven days.
            if (settings.IsNextCheckForUpdateInit && DateTime.Now < settings.NextCheckForUpdate)
            {
                return;
            }

            // the next check is one interval away whatever the answer, so an unreachable service is tried once per interval
            settings.NextCheckForUpdate = DateTime.Now.AddDays(UPDATE_CHECK_INTERVAL_DAYS);
            settings.IsNextCheckForUpdateInit = true;
            // Saved before the service is called, so the new schedule is kept even if the lookup
            // throws.
            settings.Save();

            UpdateResponse response = LocalServices.Instance.NCaptureServiceProxy.FindProductUpdate(
                Resources.ProductName,
                typeof(WebDataController).Assembly.GetName().Version.ToString(),
                CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            // Null leaves the stored response and skipped version as they were.
            if (response == null)
            {
                return;
            }

            // The whole answer is kept as JSON in the settings, whether or not it offers an
            // update.
            settings.CheckUpdateResponse = JsonConvert.SerializeObject(response);
            if (response.ResponseId == ResponseEnum.UpdateAvailable && response.VersionId != settings.SkipUpdateVersion)
            {
                string message = string.Format(Resources.VersionUpdateForm_NewVersionBlurb, response.VersionId);
                if (!string.IsNullOrEmpty(response.Description))
                {
                    message += Environment.NewLine + Environment.NewLine + response.Description;
                }

                // When the view returns true, this version is recorded as skipped, and later
                // checks stay silent until a different version is offered.
                if (myView.DisplayUpdateAvailable(message, response.URL))
                {
                    settings.SkipUpdateVersion = response.VersionId;
                }
            }

            // Persists the stored response and any skipped version.
            settings.Save();
        }

        private static bool IsEndUserLicenseAgreementAccepted()
        {
            // An exact string match, so changing the constant, say from "1.0" to "1.1", makes
            // every user accept the agreement again.
            return LocalServices.Instance.SettingsStorageService.EndUserLicenseAgreementVersion == END_USER_LICENSE_AGREEMENT_VERSION;
        }

        private void HandleEndUserLicenseAgreementAcceptance()
        {
            ISettingsService settings = LocalServices.Instance.SettingsStorageService;
            settings.EndUserLicenseAgreementVersion = END_USER_LICENSE_AGREEMENT_VERSION;
            settings.Save();
            myView.HasAgreeToEndUserLicense = true;
        }

        private void HandleCaptureData()
        {
            // The agreement is checked again from the settings at capture time, not taken from the
            // view's flag.
            if (!IsEndUserLicenseAgreementAccepted())
            {
                myView.HasAgreeToEndUserLicense = false;
                myView.DisplayErrorMessage(Resources.EndUserLicenseAgreementControl_Instruction);
                return;
            }

            CapturedDataProperties properties = myView.DataProperties;
            properties.SelectedCollector = myView.SelectedCollector;
            // No chosen collector, or a capture already running, makes the request a no-op, so a
            // second click during a capture starts nothing.
            if (properties.SelectedCollector == null || myWorker.IsBusy)
            {
                return;
            }

            myView.ShowProgress();
            myView.UpdateProgressMessage1(properties.SelectedCollector.DescriptionForProgressDialog);
            // The properties travel to HandleCollectData as the worker's argument; from here the
            // work runs on a thread pool thread.
            myWorker.RunWorkerAsync(properties);
        }

        private void HandleCaptureCancelled()
        {
            myView.CloseForm();
        }

        private void HandleRunningCollectionCancelled()
        {
            // Only sets CancellationPending; the collector can notice it through the notification
            // token, and HandleCollectData checks it once the collector returns.
            myWorker.CancelAsync();
        }

        private void HandleCollectData(object aSender, DoWorkEventArgs anEventArgs)
        {
            var properties = (CapturedDataProperties)anEventArgs.Argument;
            // The package is built in the shared export folder under a name FileHelper makes
            // unique there, so captures of pages with the same title don't collide.
            string exportDirectory = FileHelper.GetExportTempDirectory();
            var package = new WebDataPackage(FileHelper.GetUniqueFilename(Path.Combine(exportDirectory, properties.SourceName + FileHelper.INTERMEDIATE_FILE_EXTENSION)))
                              {
                                  // Nodes becomes an empty array when the properties hold null.
                                  SourceName = properties.SourceName,
                                  Description = properties.Description,
                                  Memo = properties.Memo,
                                  Nodes = properties.Nodes ?? new string[0]
                              };

            try
            {
                // myIsRefreshRequired is written here on the worker thread and read only after the
                // worker completes.
                properties.SelectedCollector.CollectData(myContext, package, myAuthenticationProvider, myNotificationToken, properties.IncludeCoordinates, out myIsRefreshRequired);

                // a stopped dataset keeps the rows collected so far, anything else stopped is dropped
                if (myWorker.CancellationPending && package.Kind != WebDataPackage.KIND_DATASET)
                {
                    // Marking the run cancelled makes the completion handler show the stopped
                    // message instead of treating it as a success.
                    anEventArgs.Cancel = true;
                    return;
                }

                if (package.IsEmpty || package.Kind == null)
                {
                    // A null result tells the completion handler the package was empty or got no
                    // kind.
                    anEventArgs.Result = null;
                    return;
                }

                string destination = Path.Combine(properties.OutputPath, properties.SourceName + FileHelper.INTERMEDIATE_FILE_EXTENSION);
                // The broker process copies the package under the plain title, without the unique
                // name; the returned code decides the outcome below.
                int result = FileHelper.CopyUsingBrokerProcess(package.OutputPath, destination);

                if (result == FileHelper.ERROR_NO_WRITE_ACCESS)
                {
                    // Exceptions thrown here leave DoWork, reach the completion handler as Error
                    // and are shown as messages, while the finally block still deletes the
                    // temporary package.
                    throw new NoWriteAccessException(Resources.CollectorForm_NoWriteAccess + properties.OutputPath);
                }

                if (result != FileHelper.SUCCESSFUL)
                {
                    throw new FailToWriteException(Resources.CollectorForm_FailWriting + properties.OutputPath);
                }

                // A non-null destination is what the completion handler takes as success.
                anEventArgs.Result = destination;
            }
            finally
            {
                // the export folder is shared by every IE window: only this capture's package is removed
                File.Delete(package.OutputPath);
            }
        }

        private void HandleProgressChanged(object aSender, ProgressChangedEventArgs anEventArgs)
        {
            // Raised through the worker's synchronization context; only ProgressUpdate states are
            // shown, and a null message leaves that line of the view unchanged.
            var update = anEventArgs.UserState as ProgressUpdate;
            if (update != null)
            {
                if (update.Message1 != null)
                {
                    myView.UpdateProgressMessage1(update.Message1);
                }

                if (update.Message2 != null)
                {
                    myView.UpdateProgressMessage2(update.Message2);
                }
            }
        }

        private void HandleCollectDataCompleted(object aSender, RunWorkerCompletedEventArgs anEventArgs)
        {
            // Runs whatever the outcome: credentials gained by a sign-in are saved and the
            // resource temp folder is cleaned even when the capture failed or was cancelled.
            LocalServices.Instance.CredentialStorageService.Save();
            FileHelper.CleanResourceTempDirectory();
            myView.HideProgress();

            // a collector that signed the user in asks for the page to be shown again as the signed-in user sees it
            if (myIsRefreshRequired && myBrowserInstance != null)
            {
                myIsRefreshRequired = false;
                myBrowserInstance.Refresh();
            }

            // The refresh above happens before errors are shown, so a sign-in is reflected in the
            // page even when the capture then failed.
            if (anEventArgs.Error != null)
            {
                myView.DisplayErrorMessage(anEventArgs.Error.Message);
                return;
            }

            if (anEventArgs.Cancelled || anEventArgs.Result == null)
            {
                // Both cases leave the dialog open, with the stopped message for a cancel and the
                // empty-package message otherwise.
                myView.DisplayInfoMessage(anEventArgs.Cancelled ? Resources.ErrorDialog_EmptyWebDataSet_Stopped : Resources.ErrorDialog_EmptyDataPackage);
                return;
            }

            // Only a successful capture stores its output folder and coordinate choice for the
            // next dialog.
            ISettingsService settings = LocalServices.Instance.SettingsStorageService;
            settings.SaveLocation = myView.DataProperties.OutputPath;
            settings.IncludeCoordinate = myView.DataProperties.IncludeCoordinates;
            settings.Save();

            // Cleared before CloseForm, so the controller is free for a new Execute once the view
            // is gone.
            myIsActive = false;
            myView.CloseForm();
        }

        #endregion private methods
    }
}
