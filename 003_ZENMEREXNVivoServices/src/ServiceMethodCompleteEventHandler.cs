namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Raised after a service method has completed, with the result it completed with.
    /// </summary>
    public delegate void ServiceMethodCompleteEventHandler(object sender, ResultBase result);
}
