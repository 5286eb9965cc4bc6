/*
 * Pairs a curve with a point, both read-only after construction; passing a null curve throws
 * ArgumentNullException.
 */
using System;
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    public class IntersectionLine
    {
        public Curve Line { get; private set; }
        public XYZ IntersectionPoint { get; private set; }

        public IntersectionLine(Curve line, XYZ intersectionPoint) 
        {
            if (line == null) 
            {
                throw new ArgumentNullException("line");
            }
            if (line == null)
            {
                throw new ArgumentNullException("intersectionPoint");
            }

            Line = line;
            IntersectionPoint = intersectionPoint;
        }
    }
}
