// Stand-in for Revit's Autodesk.Revit.DB.Solid: the plain planar case only: a vertical prism,
// a planar polygon (in plan) extruded from Bottom to Top. Its faces are the top, the bottom and
// one vertical face per polygon side. A solid with no polygon is empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        internal Solid(IList<XYZ> polygon, double bottom, double top)
        {
            Polygon = polygon.Select(p => new XYZ(p.X, p.Y, 0)).ToList();
            Bottom = bottom;
            Top = top;
        }

        /// <summary>The prism's plan polygon (Z ignored).</summary>
        internal IList<XYZ> Polygon { get; }
        internal double Bottom { get; }
        internal double Top { get; }

        internal bool IsEmpty => Polygon.Count < 3 || Top - Bottom <= 1e-9 || PlanArea < 1e-9;

        internal double PlanArea
        {
            get
            {
                double a = 0;
                for (int i = 0; i < Polygon.Count; i++)
                {
                    var p = Polygon[i];
                    var q = Polygon[(i + 1) % Polygon.Count];
                    a += p.X * q.Y - q.X * p.Y;
                }
                return Math.Abs(a) / 2;
            }
        }

        public double Volume => IsEmpty ? 0 : PlanArea * (Top - Bottom);

        public FaceArray Faces
        {
            get
            {
                var faces = new FaceArray();
                if (IsEmpty)
                    return faces;
                var top = Polygon.Select(p => new XYZ(p.X, p.Y, Top)).ToList();
                var bottom = Polygon.Select(p => new XYZ(p.X, p.Y, Bottom)).Reverse().ToList();
                faces.Append(new PlanarFace(top, XYZ.BasisZ));
                faces.Append(new PlanarFace(bottom, -XYZ.BasisZ));
                for (int i = 0; i < Polygon.Count; i++)
                {
                    var p = Polygon[i];
                    var q = Polygon[(i + 1) % Polygon.Count];
                    var side = new List<XYZ> { new XYZ(p.X, p.Y, Bottom), new XYZ(q.X, q.Y, Bottom), new XYZ(q.X, q.Y, Top), new XYZ(p.X, p.Y, Top) };
                    var normal = new XYZ(q.Y - p.Y, p.X - q.X, 0).Normalize();
                    faces.Append(new PlanarFace(side, normal));
                }
                return faces;
            }
        }

        public EdgeArray Edges
        {
            get
            {
                var edges = new EdgeArray();
                if (IsEmpty)
                    return edges;
                for (int i = 0; i < Polygon.Count; i++)
                {
                    var p = Polygon[i];
                    var q = Polygon[(i + 1) % Polygon.Count];
                    edges.Append(new Edge(Line.CreateBound(new XYZ(p.X, p.Y, Top), new XYZ(q.X, q.Y, Top))));
                    edges.Append(new Edge(Line.CreateBound(new XYZ(p.X, p.Y, Bottom), new XYZ(q.X, q.Y, Bottom))));
                    edges.Append(new Edge(Line.CreateBound(new XYZ(p.X, p.Y, Bottom), new XYZ(p.X, p.Y, Top))));
                }
                return edges;
            }
        }
    }
}
