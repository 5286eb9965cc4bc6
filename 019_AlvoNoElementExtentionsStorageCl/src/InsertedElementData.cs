/*
 * Keeps pairs linking a Revit element to an element inserted for it, and removes a pair by the
 * inserted element's UniqueId.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlvoNo.ElementExtentions.StorageClasses
{
    public class InsertedElementData
    {
        public List<InsertedElementDataItem> Items;
        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }

        public InsertedElementDataItem AddItem(Element RelatedElement, Autodesk.Revit.DB.Element InsertedElement)
        {
            var item = new InsertedElementDataItem();
            item.RelatedElement = RelatedElement;
            item.InsertedElement = InsertedElement;
            AddItem(item);

            return item;
        }

        public void AddItem(InsertedElementDataItem item)
        {
            // Items is a public field that callers may set to null, so the list is recreated
            // before adding.
            if (Items == null)
            {
                Items = new List<InsertedElementDataItem>();
            }
            Items.Add(item);
        }
        public void Delete(Element Inserted)
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    // Only the first pair with a matching UniqueId is removed; any duplicates
                    // stay.
                    if (item.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        Items.Remove(item);
                        // Returning right after Remove stops the foreach from moving on over a
                        // changed list, which would throw.
                        return;
                    }
                }
            }
        }
    }
}
