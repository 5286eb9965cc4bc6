// Stand-in for Revit's Autodesk.Revit.DB.SpatialElement: the base of rooms, spaces and areas: a
// named, numbered element on a level, whose boundary is a set of planar loops (given by the model
// or a test; the stand-in does not compute boundaries from walls).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class SpatialElement : Element
    {
        protected SpatialElement(Document document, BuiltInCategory category, Level level, XYZ point) : base(document)
        {
            Category = new Category(category);
            LevelId = level?.Id ?? ElementId.InvalidElementId;
            Location = point == null ? null : new LocationPoint(point);
            AddParameter("Name", StorageType.String, "", BuiltInParameter.ROOM_NAME);
            AddParameter("Number", StorageType.String, "", BuiltInParameter.ROOM_NUMBER);
            AddParameter("Phase", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.ROOM_PHASE_ID);
            AddParameter("Upper Limit", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.ROOM_UPPER_LEVEL);
            AddParameter("Limit Offset", StorageType.Double, 10.0, BuiltInParameter.ROOM_UPPER_OFFSET);
            AddParameter("Base Offset", StorageType.Double, 0.0, BuiltInParameter.ROOM_LOWER_OFFSET);
            AddParameter("Comments", StorageType.String, "", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        }

        public override string Name
        {
            get => get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString() ?? "";
            set => get_Parameter(BuiltInParameter.ROOM_NAME)?.Set(value);
        }

        public string Number
        {
            get => get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString();
            set => get_Parameter(BuiltInParameter.ROOM_NUMBER).Set(value);
        }

        /// <summary>The phase the element belongs to (its Phase parameter).</summary>
        public ElementId PhaseId => get_Parameter(BuiltInParameter.ROOM_PHASE_ID).AsElementId();

        /// <summary>The level its top is measured from; none means the element's own level.</summary>
        public Level UpperLimit
        {
            get => Document.GetElement(get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL).AsElementId()) as Level;
            set => get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL).Set(value?.Id ?? ElementId.InvalidElementId);
        }

        /// <summary>Offset of the top above the upper limit (feet).</summary>
        public double LimitOffset
        {
            get => get_Parameter(BuiltInParameter.ROOM_UPPER_OFFSET).AsDouble();
            set => get_Parameter(BuiltInParameter.ROOM_UPPER_OFFSET).Set(value);
        }

        /// <summary>Offset of the bottom above the element's level (feet).</summary>
        public double BaseOffset
        {
            get => get_Parameter(BuiltInParameter.ROOM_LOWER_OFFSET).AsDouble();
            set => get_Parameter(BuiltInParameter.ROOM_LOWER_OFFSET).Set(value);
        }

        /// <summary>Height from the bottom to the top (feet).</summary>
        public double UnboundedHeight => TopElevation - BottomElevation;

        public double BottomElevation => LevelElevation(Document.GetElement(LevelId)) + BaseOffset;

        public double TopElevation => LevelElevation(UpperLimit ?? Document.GetElement(LevelId)) + LimitOffset;

        /// <summary>True when the point lies inside in plan and between bottom and top.</summary>
        protected bool ContainsPoint(XYZ point) =>
            ContainsPointInPlan(point) && point.Z >= BottomElevation - 1e-9 && point.Z <= TopElevation + 1e-9;

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            var points = BoundaryLoops.SelectMany(l => l).SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            if (points.Count == 0)
                return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), BottomElevation),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), TopElevation),
            };
        }

        private static double LevelElevation(Element level) => (level as Level)?.Elevation ?? 0;

        /// <summary>The boundary loops (closed planar polygons); empty for an unbounded element.</summary>
        public List<IList<Curve>> BoundaryLoops { get; } = new List<IList<Curve>>();

        /// <summary>Area of the outer loop minus the inner loops (shoelace formula), square feet.</summary>
        public double Area
        {
            get
            {
                double area = 0;
                for (int i = 0; i < BoundaryLoops.Count; i++)
                {
                    double a = Math.Abs(PolygonArea(BoundaryLoops[i]));
                    area += i == 0 ? a : -a;
                }
                return area;
            }
        }

        /// <summary>
        /// The boundary loops' curves, each with the wall whose face it lies on (a wall of the
        /// element's level whose centre line runs parallel at half its width), if any.
        /// </summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) =>
            BoundaryLoops.Select(l => (IList<BoundarySegment>)l.Select(c => new BoundarySegment(c, BoundingWall(c))).ToList()).ToList();

        private ElementId BoundingWall(Curve curve)
        {
            XYZ mid = curve.Evaluate(0.5, true);
            foreach (var wall in Document.Elements.OfType<Wall>())
            {
                if (!(wall.Location is LocationCurve lc) || !(lc.Curve is Line line) || !(curve is Line segment))
                    continue;
                bool parallel = Math.Abs(Math.Abs(line.Direction.DotProduct(segment.Direction)) - 1) < 1e-9;
                XYZ a = line.GetEndPoint(0);
                double along = (mid - a).DotProduct(line.Direction);
                XYZ foot = a + line.Direction * along;
                var offset = new XYZ(mid.X - foot.X, mid.Y - foot.Y, 0);
                if (parallel && along >= -1e-9 && along <= line.Length + 1e-9 && Math.Abs(offset.GetLength() - wall.Width / 2) < 1e-6)
                    return wall.Id;
            }
            return ElementId.InvalidElementId;
        }

        /// <summary>True when the point lies inside the outer loop (in plan) and outside the inner loops.</summary>
        public bool ContainsPointInPlan(XYZ point)
        {
            if (BoundaryLoops.Count == 0 || !Inside(BoundaryLoops[0], point))
                return false;
            return !BoundaryLoops.Skip(1).Any(l => Inside(l, point));
        }

        private static double PolygonArea(IList<Curve> loop)
        {
            double s = 0;
            foreach (var c in loop)
            {
                XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
                s += a.X * b.Y - b.X * a.Y;
            }
            return s / 2;
        }

        private static bool Inside(IList<Curve> loop, XYZ p)
        {
            bool inside = false;
            foreach (var c in loop)
            {
                XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
                    inside = !inside;
            }
            return inside;
        }
    }
}
