namespace ZENMEREX.NCapture.IE.Extension.Forms
{
    using System.Threading;

    using ZENMEREX.NCapture.IE.Extension.Core;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

    /// <summary>
    /// Signs the user in through a <see cref="WebAuthenticationForm"/>, shown on its own STA thread because
    /// the collectors ask for it from the capture's background worker.
    /// </summary>
    public class WebAuthenticationProvider : IAuthenticationProvider
    {
        public AuthenticationResponse Authenticate(AuthenticationRequest aRequest)
        {
            AuthenticationResponse response = null;
            var thread = new Thread(() =>
                {
                    using (var form = new WebAuthenticationForm(aRequest))
                    {
                        form.ShowDialog();
                        response = form.Response;
                    }
                });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            return response;
        }
    }
}
