/*
 * Hosts a browser on the service's sign-in page below a label with the request's text. The dialog
 * ends once the request judges a navigated URL complete or aborted. Response starts as a failure,
 * so closing the window before either stage is reached returns that failure.
 */
namespace ZENMEREX.NCapture.IE.Extension.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    using ZENMEREX.NCapture.IE.Extension.Core;
    using ZENMEREX.NCapture.IE.Extension.Properties;

    /// <summary>
    /// Shows a service's sign-in page and watches the redirects until the request says the sign-in is complete or aborted.
    /// </summary>
    public class WebAuthenticationForm : Form
    {
        #region fields

        private readonly AuthenticationRequest myRequest;

        #endregion fields

        #region constructors

        public WebAuthenticationForm(AuthenticationRequest aRequest)
        {
            myRequest = aRequest;
            Response = new AuthenticationResponse(false);

            Text = Resources.WebAuthenticationForm_Title;
            ClientSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;

            var blurb = new Label { Dock = DockStyle.Top, Height = 60, Text = aRequest.UserBlurb };
            var browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            browser.Navigated += HandleNavigated;

            // WinForms docks the control added later first, so the label takes the top strip and
            // the browser fills the rest.
            Controls.Add(browser);
            Controls.Add(blurb);
            browser.Navigate(aRequest.AuthenticationPageUrl);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Gets the outcome, with the URL the sign-in finished on (its query or fragment holds the token).
        /// </summary>
        public AuthenticationResponse Response { get; private set; }

        #endregion properties

        #region private methods

        private void HandleNavigated(object aSender, WebBrowserNavigatedEventArgs anEventArgs)
        {
            // Setting DialogResult closes the modal dialog. Any other stage keeps it open, so the
            // redirects inside the sign-in can go on.
            switch (myRequest.GetStage(anEventArgs.Url))
            {
                case AuthenticationStage.Complete:
                    Response = new AuthenticationResponse(true, anEventArgs.Url);
                    DialogResult = DialogResult.OK;
                    break;
                case AuthenticationStage.Aborted:
                    Response = new AuthenticationResponse(false, anEventArgs.Url);
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        #endregion private methods
    }
}
