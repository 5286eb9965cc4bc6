using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Orders levels from the lowest to the highest, then by name.
    /// </summary>
    public class LevelListSorter : IComparer<Level>
    {
        public int Compare(Level x, Level y)
        {
            int byElevation = x.Elevation.CompareTo(y.Elevation);
            return byElevation != 0 ? byElevation : string.CompareOrdinal(x.Name, y.Name);
        }
    }
}
