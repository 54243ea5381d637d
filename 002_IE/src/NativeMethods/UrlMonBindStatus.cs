namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    //The IBindStatusCallback handed to URLDownloadToFile: tells when the download completed or was aborted.
    [ComVisible(true)]
    public class UrlMonBindStatus : IBindStatusCallback, IDisposable
    {
        //The binding of the running download, as handed by OnStartBinding.
        private IBinding myBinding;

        //Raised when the download completed.
        public event Action OnDownloadComplete;

        //Raised with the error text when the download failed or was aborted.
        public event Action<string> OnDownloadAborted;

        public void OnStartBinding(uint dwReserved, IBinding pib)
        {
            myBinding = pib;
        }

        public void GetPriority(out int pnPriority)
        {
            pnPriority = 0;
        }

        public void OnLowResource(uint reserved)
        {
        }

        public void OnProgress(uint ulProgress, uint ulProgressMax, BINDSTATUS ulStatusCode, string szStatusText)
        {
        }

        public void OnStopBinding(uint hresult, string szError)
        {
            myBinding = null;

            if (hresult == 0)
            {
                if (OnDownloadComplete != null)
                {
                    OnDownloadComplete();
                }
            }
            else if (OnDownloadAborted != null)
            {
                OnDownloadAborted(szError);
            }
        }

        public void GetBindInfo(out BINDF grfBINDF, ref BINDINFO pbindinfo)
        {
            grfBINDF = BINDF.BINDF_GETNEWESTVERSION | BINDF.BINDF_NO_UI | BINDF.BINDF_SILENTOPERATION;
            pbindinfo.dwBindVerb = BINDVERB.BINDVERB_GET;
        }

        public void OnDataAvailable(uint grfBSCF, uint dwSize, ref FORMATETC pFormatetc, ref STGMEDIUM pStgmed)
        {
        }

        public void OnObjectAvailable(ref Guid riid, object punk)
        {
        }

        //Aborts a download still running.
        public void Dispose()
        {
            var binding = myBinding;
            myBinding = null;
            if (binding != null)
            {
                binding.Abort();
            }
        }
    }
}
