/*
 * Compares Revit lines only by their Direction vectors, passing both equality and hashing to a
 * ParallelVectorEqualityComparer so that the two agree when lines are used as keys in sets or
 * dictionaries.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
    public class ParallelLinesDirectionEqualityComparer : IEqualityComparer<Line>
    {
        private IEqualityComparer<XYZ> _parallelVectorEqualityComparer;

        public ParallelLinesDirectionEqualityComparer()
        {
            Initialize();
        }

        /// <summary>
        /// The constructor calls this; calling it again swaps in a new comparer instance.
        /// </summary>
        public void Initialize()
        {
            _parallelVectorEqualityComparer = new ParallelVectorEqualityComparer();
        }
            
        public bool Equals(Line line1, Line line2)
        {
            // Line origins and lengths play no part, so lines at different positions still compare
            // equal.
            return _parallelVectorEqualityComparer.Equals(line1.Direction, line2.Direction);
        }

        public int GetHashCode(Line line)
        {
            // Hashing the direction alone matches Equals, so lines it calls equal share a hash.
            return _parallelVectorEqualityComparer.GetHashCode(line.Direction);
        }
    }
}
