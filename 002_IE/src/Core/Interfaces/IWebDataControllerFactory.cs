/*
 * Hands out a WebDataController through CreateController.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    public interface IWebDataControllerFactory
    {
        WebDataController CreateController();
    }
}
