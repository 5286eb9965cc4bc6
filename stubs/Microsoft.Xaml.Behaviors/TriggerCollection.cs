// Stand-in for Microsoft.Xaml.Behaviors.TriggerCollection (Microsoft.Xaml.Behaviors.Wpf): the
// triggers of one element.
using System.Collections.ObjectModel;

namespace Microsoft.Xaml.Behaviors
{
    public sealed class TriggerCollection : Collection<EventTrigger>
    {
        internal TriggerCollection()
        {
        }
    }
}
