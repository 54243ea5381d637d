namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// What the licensing calls of <see cref="ILicensing"/> (wrappers of the XRESLicense dll) return.
    /// </summary>
    public class NVivoLicensing
    {
    }
}
