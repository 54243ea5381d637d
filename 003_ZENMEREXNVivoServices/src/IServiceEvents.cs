/*
 * Declares one event, which ISlayerProject inherits so callers can subscribe.
 */
namespace ZENMEREX.NVivo.Services
{
    public interface IServiceEvents
    {
        event ServiceMethodCompleteEventHandler ServiceMethodCompletedEvent;
    }
}
