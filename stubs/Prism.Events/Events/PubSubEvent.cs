// Stand-in for Prism.Events.PubSubEvent<TPayload> (Prism.Core): the base of an event carrying a
// payload; the product only derives its events from it.
namespace Prism.Events
{
    public class PubSubEvent<TPayload>
    {
    }
}
