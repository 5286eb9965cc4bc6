/*
 * Holds a crease's bound line together with its two end points, read once at construction through
 * CurveUtils.GetEndPoint with indices 0 and 1; the properties cannot be changed from outside
 * afterwards.
 */
using Autodesk.Revit.DB;
using AlvoNo.Geometry;
using System;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape
{
    public class CreaseInfo
    {
        public XYZ StartPoint { get; private set; }
        public XYZ EndPoint { get; private set; }
        public Curve Line { get; private set; }
        public CreaseInfo(Curve line)
        {
            if (line == null)
            {
                throw new ArgumentNullException(nameof(line));
            }

            this.StartPoint = CurveUtils.GetEndPoint(line, 0);
            this.EndPoint = CurveUtils.GetEndPoint(line, 1);
            this.Line = line;
        }
    }
}
