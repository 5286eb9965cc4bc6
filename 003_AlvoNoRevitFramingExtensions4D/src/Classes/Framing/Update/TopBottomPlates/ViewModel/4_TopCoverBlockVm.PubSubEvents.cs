/*
 * A Prism pub/sub event whose payload is a CustomConnectionBase; it adds no members, so publishing
 * and subscribing come entirely from PubSubEvent.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Prism.Events;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel
{
    public class TopCoverBlockItemsAddedOrRemovedEvent 
        : PubSubEvent<CustomConnectionBase>
    {

    }
}
