// Stand-in for Microsoft.Xaml.Behaviors.TriggerAction (Microsoft.Xaml.Behaviors.Wpf): what a
// trigger runs when it fires.
namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerAction
    {
        /// <summary>
        /// Runs the action; the parameter is the event's arguments.
        /// </summary>
        protected internal abstract void Invoke(object parameter);
    }
}
