// Stand-in for Revit's Autodesk.Revit.DB.ElementSet: a set of elements handed to a command.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : HashSet<Element>
    {
        public void Insert(Element element) => Add(element);
        public int Size => Count;
    }
}
