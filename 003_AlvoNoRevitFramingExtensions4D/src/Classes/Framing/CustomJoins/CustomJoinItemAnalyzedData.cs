/*
 * Holds the start, mid and end points of an analyzed custom join item and tests whether a given
 * point matches any of them.
 */
using System.Collections.Generic;

using AlvoNo.Geometry;

using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
public class CustomJoinItemAnalyzedData : CustomJoinItemAnalyzed
{
    public XYZ StartPoint { get; set; } = null;
    public XYZ EndPoint { get; set; } = null;
    public XYZ MidPoint { get; set; } = null;


    internal IEnumerable<XYZ> GetPoints()
    {
        // Returns the points in start, mid, end order, not the order the properties are declared
        // in.
        return new List<XYZ> { StartPoint, MidPoint, EndPoint };
    }
    public bool ContainsPoint(XYZ point)
    {
        return
            StartPoint.IsTwoPointsEqual(point)
         || MidPoint.IsTwoPointsEqual(point)
         || EndPoint.IsTwoPointsEqual(point);
    }
}
