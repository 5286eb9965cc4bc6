// Stand-in for Revit's Autodesk.Revit.DB.SolidSolidCutUtils: records which solid cuts which.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class SolidSolidCutUtils
    {
        /// <summary>The cuts added (cutting element, cut element), per document.</summary>
        public static List<Tuple<Document, ElementId, ElementId>> Cuts { get; } = new List<Tuple<Document, ElementId, ElementId>>();

        public static void AddCutBetweenSolids(Document document, Element solidToBeCut, Element cuttingSolid)
        {
            if (!(solidToBeCut is FamilyInstance) || !(cuttingSolid is FamilyInstance))
                throw new ArgumentException("Both elements must be solid family instances.");
            Cuts.Add(Tuple.Create(document, cuttingSolid.Id, solidToBeCut.Id));
        }
    }
}
