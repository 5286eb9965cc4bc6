// Stand-in for Microsoft.Xaml.Behaviors.EventTrigger (Microsoft.Xaml.Behaviors.Wpf): runs its
// actions whenever the named event of the element it is attached to is raised.
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Markup;

namespace Microsoft.Xaml.Behaviors
{
    [ContentProperty("Actions")]
    public class EventTrigger
    {
        private object _source;
        private EventInfo _event;
        private Delegate _handler;

        /// <summary>
        /// Name of the element's event, e.g. "MouseDoubleClick".
        /// </summary>
        public string EventName { get; set; }

        public Collection<TriggerAction> Actions { get; } = new Collection<TriggerAction>();

        internal void Attach(object source)
        {
            Detach();
            _event = source.GetType().GetEvent(EventName)
                ?? throw new ArgumentException($"{source.GetType().Name} has no event '{EventName}'.");
            // (object, EventArgs) binds to any event handler type whose arguments derive from EventArgs.
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this,
                typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic));
            _event.AddEventHandler(source, _handler);
            _source = source;
        }

        internal void Detach()
        {
            if (_source == null)
                return;
            _event.RemoveEventHandler(_source, _handler);
            _source = null;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions)
                action.Invoke(e);
        }
    }
}
