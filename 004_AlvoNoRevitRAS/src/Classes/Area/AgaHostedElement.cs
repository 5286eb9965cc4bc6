/*
 * Pairs a Revit element with a curve, and gathers such pairs into a list that keeps at most one
 * entry per element UniqueId. The list is created on the first Add, so Count reports 0 until then.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.RAS.Classes.Area
{
    public class AgaHostedElement
    {
        public Element Element;
        public Curve Curve;
        public AgaHostedElement()
        {
        }
        public AgaHostedElement(Element HostedElement, Curve Curve)
        {
            this.Element = HostedElement;
            this.Curve = Curve;
        }
    }
    public class AgaHostedElements
    {
        public List<AgaHostedElement> HostedElements;
        public int Count
        {
            get
            {
                if (HostedElements != null)
                    return HostedElements.Count;
                else
                    return 0;
            }
        }
        public void Add(Element HostedElement, Curve Curve)
        {
            if (HostedElements == null)
                HostedElements = new List<AgaHostedElement>();
            // Duplicates are found by a linear scan. On a repeated UniqueId the new curve is
            // dropped and the first entry is kept.
            foreach (AgaHostedElement item in HostedElements)
            {
                if (item.Element.UniqueId == HostedElement.UniqueId)
                    return;
            }
            HostedElements.Add(new AgaHostedElement(HostedElement, Curve));
        }
    }
}
