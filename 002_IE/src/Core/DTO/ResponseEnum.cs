namespace ZENMEREX.NCapture.IE.Extension.Core.DTO
{
  /// <summary>
  /// The NCapture service's answer to a product update check.
  /// </summary>
  public enum ResponseEnum
  {
    NoUpdate,
    UpdateAvailable
  }
}
