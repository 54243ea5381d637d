/*
 * Sets out the contract for the capture window. The view raises parameterless events for capture,
 * cancellation and licence acceptance, and the caller drives it through show, close, progress and
 * message calls. Collectors can only be written, so the caller pushes the list in and reads the
 * user's pick back through SelectedCollector. Captured data properties and licence agreement state
 * pass both ways.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using System.Collections.Generic;


    public delegate void RunningCollectionCancelledDelegate();

    public delegate void CaptureDataDelegate();

    public delegate void EndUserLicenseAgreementDelegate();

    public delegate void CaptureCanceledDelegate();

    public interface IWebDataCollectorView
    {
        event RunningCollectionCancelledDelegate OnRunningCollectionCancelled;

        event CaptureDataDelegate OnCaptureData;

        event EndUserLicenseAgreementDelegate OnEndUserLicenseAgreementAcceptance;

        event CaptureCanceledDelegate OnCaptureCancelled;

        void ShowAsModal();

        void BringFormToFront();

        void CloseForm();

        void ShowProgress();

        void DisplayErrorMessage(string anErrorMessage);

        void DisplayInfoMessage(string aMessage);

        /// <summary>
        /// Tells the user a newer version is available; returns true when the user skips that version.
        /// </summary>
        bool DisplayUpdateAvailable(string aMessage, string anUpdateUrl);

        void HideProgress();

        /// <summary>
        /// The two progress texts are set by separate calls, so one can change while the other
        /// stays as it is.
        /// </summary>
        void UpdateProgressMessage1(string aMessage);

        void UpdateProgressMessage2(string aMessage);

        IEnumerable<IDataCollector> Collectors { set; }

        IDataCollector SelectedCollector { get; }

        CapturedDataProperties DataProperties { get; set; }

        bool HasAgreeToEndUserLicense { get; set; }

        int GetScreenDpi();
    }
}
