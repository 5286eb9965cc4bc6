using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Geometry.Analyzers
{
    public static class ProfileByVectorsAnalyzer
    {
        /// <summary>
        /// The profile's curves chained into one loop running clockwise about the plane's normal,
        /// starting with the curve nearest the start of the given direction; null when they do not
        /// form one loop.
        /// </summary>
        public static List<Curve> GetProfileByVectors(List<Curve> profile, Plane plane, XYZ direction)
        {
            var chain = profile.GetContiguosCurves();
            if (chain == null || chain.Count < 3)
            {
                return null;
            }
            if (CurveLoop.Create(chain).IsCounterclockwise(plane.Normal))
            {
                chain = chain.Select(c => c.CreateReversed()).Reverse().ToList();
            }
            var first = chain.OrderBy(c => c.GetMiddlePointOfCurve().DotProduct(direction)).First();
            var index = chain.IndexOf(first);
            return chain.Skip(index).Concat(chain.Take(index)).ToList();
        }
    }
}
