using System;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Unlike the other services here, every member is synchronous and takes no CancellationToken
    /// or progress reporter, so each call blocks its caller until it returns. An interface holds no
    /// state, so members that work on a license take its current state as the currentBlob byte
    /// array, and callers must pass it on every call. Members that reach the network also take
    /// ProxyProperties and, for most of them, product and version strings.
    /// GetCurrentLicenseKeyStatus returns a plain Int32 even though its summary names
    /// XRESLicense.ActivationState. Callers must map that number to the enum themselves.
    /// </summary>
    public interface ILicensing
    {
        /// <summary>
        /// Wrapper to CheckLicensing Interface of XRESLicense dll.
        /// Checks the license key is valid.
        /// </summary>
        /// <returns>NVivoLicensing</returns>
        NVivoLicensing CheckLicensing(String macAddress, Byte[] currentBlob);

        /// <summary>
        /// Wrapper for Activate interface of XRESLicense dll.
        /// Activates the given license key if valid.
        /// </summary>
        /// <returns>NVivoLicensing</returns>
        NVivoLicensing Activate(Dictionary<String, Object> parameters, ProxyProperties proxyInfo, Byte[] currentBlob, String product, String version);

        /// <summary>
        /// Wrapper for GetInstalationKey interface of XRESLicense dll
        /// Gets a user-friendly form of the installed license key.
        /// </summary>
        /// <returns>String</returns>
        String GetInstallationKey(Dictionary<String, Object> parameters);

        /// <summary>
        /// Wrapper for ManualActivation interface of XRESLicense dll.
        /// </summary>
        /// <returns>NVivoLicensing</returns>
        NVivoLicensing ManualActivation(String activationKey, List<String> macAddress, Byte[] currentBlob);

        /// <summary>
        /// Wrapper for SetLicenseKey interface of XRESLicense dll.
        /// Sets the license key to be the given one if it's valid.
        /// </summary>
        /// <returns>NVivoLicensing</returns>
        NVivoLicensing SetLicenseKey(String licenseKey, Byte[] currentBlob);

        /// <summary>
        /// Wrapper for SetExtensionLicenseKey interface of XRESLicense dll.
        /// Sets the extension license key to be the given one if it's valid.
        /// </summary>
        /// <returns>NVivoLicensing</returns>
        NVivoLicensing SetExtensionLicenseKey(String extensionLicenseKey, Byte[] currentBlob);

        /// <summary>
        /// Wrapper for GetCurrentLicenseKeyStatus interface of XRESLicense dll
        /// Gets the current status of the license or extension license, not including checksums.
        /// </summary>
        /// <returns>XRESLicense.ActivationState</returns>
        Int32 GetCurrentLicenseKeyStatus(Byte[] currentBlob);

        /// <summary>
        /// Wrapper for the FindProductUpdate interface of the XRESLicense dll.
        /// Checks for available updates for this product.
        /// </summary>
        /// <returns>NVivoUpdateResult</returns>
        NVivoUpdateResult FindProductUpdate(Dictionary<String, Object> parameters, ProxyProperties proxyInfo, String product, String version);

        /// <summary>
        /// Wrapper for thew Deactivate interface of the XRESLicense dll.
        /// Deactivate license.
        /// </summary>
        /// <returns>NVivoLicensing</returns>
        NVivoLicensing Deactivate(Dictionary<String, Object> parameters, ProxyProperties proxyInfo, Byte[] currentBlob, String product, String version, Boolean continueRegardlessOfConnection);


        /// <summary>
        /// Wrapper for the GetEmailActivationEncodedData interface of the XRESLicense dll.
        /// </summary>
        String GetEmailActivationEncodedData(Dictionary<String, Object> parameters);

        /// <summary>
        /// Returns an array containing all general license information
        /// (ie, license key, license type, maintenance expiry, activation state) in string form.
        /// License information regarding a specific channel ignores renewals, and deals strictly
        /// with full licenses.
        /// The function can be used to gather all details regarding the currently applied license
        /// for display purposes.
        /// </summary>
        Dictionary<String, Object> GetLicenceInformation(Byte[] currentBlob);

        /// <summary>
        /// Gets the license key in string form, minus any checksums.
        /// </summary>
        String GetLicenseKeyWithoutChecksum(Byte[] currentBlob);

        /// <summary>
        /// Gets the extended license key in string form, minus any checksums.
        /// </summary>
        String GetExtendedLicenseKeyWithoutChecksum(Byte[] currentBlob);
       }
    #endregion
}
