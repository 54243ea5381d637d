/*
 * Exposes the location of application settings as one read-only string.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    public interface ISettingsConfigurationService
    {
        string ApplicationSettingsPath { get; }
    }
}
