// Stand-in for Microsoft.Xaml.Behaviors.EventTrigger (Microsoft.Xaml.Behaviors.Wpf): a trigger on
// the named event of the element it is put on; the product's XAML gives it no actions.
namespace Microsoft.Xaml.Behaviors
{
    public class EventTrigger
    {
        /// <summary>
        /// Name of the element's event, e.g. "MouseDoubleClick".
        /// </summary>
        public string EventName { get; set; }
    }
}
