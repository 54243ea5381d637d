namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// What <see cref="ILicensing.FindProductUpdate"/> (a wrapper of the XRESLicense dll) returns.
    /// </summary>
    public class NVivoUpdateResult
    {
    }
}
