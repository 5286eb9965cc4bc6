/*
 * A memberless Prism PubSubEvent with a CustomConnectionBase payload, built the same way as the
 * top cover block event.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Prism.Events;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel
{
    public class BottomPadBlockItemsAddedOrRemovedEvent
        : PubSubEvent<CustomConnectionBase>
    {

    }
}
