// Stand-in for Microsoft.Xaml.Behaviors.Interaction (Microsoft.Xaml.Behaviors.Wpf): the attached
// Interaction.Triggers collection of an element.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        // Registered under another name than "Triggers", so XAML fills the collection through
        // GetTriggers instead of replacing it.
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The element's triggers, created on first use.
        /// </summary>
        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }
}
