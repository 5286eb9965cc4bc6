// Stand-in for Revit's Autodesk.Revit.DB.Opening: an opening cut into a host by a boundary.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        internal Opening(Document document, Element host, IEnumerable<Curve> boundary) : base(document)
        {
            Host = host;
            BoundaryCurves = new CurveArray();
            foreach (var c in boundary)
                BoundaryCurves.Append(c);
        }

        public Element Host { get; }
        public CurveArray BoundaryCurves { get; }
    }
}
