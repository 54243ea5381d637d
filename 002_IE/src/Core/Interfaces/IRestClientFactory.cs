/*
 * Supplies a Hammock RestClient each time CreateClient is called.
 */
namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    using Hammock;


    public interface IRestClientFactory
    {
        RestClient CreateClient();
    }
}
