// Stand-in for Microsoft.Xaml.Behaviors.TriggerCollection (Microsoft.Xaml.Behaviors.Wpf): the
// triggers of one element, attached to it while they are in the collection.
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public sealed class TriggerCollection : Collection<EventTrigger>
    {
        private readonly DependencyObject _associatedObject;

        internal TriggerCollection(DependencyObject associatedObject)
        {
            _associatedObject = associatedObject;
        }

        protected override void InsertItem(int index, EventTrigger item)
        {
            base.InsertItem(index, item);
            item.Attach(_associatedObject);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }
}
