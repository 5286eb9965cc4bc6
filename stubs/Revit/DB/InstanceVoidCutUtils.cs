// Stand-in for Revit's Autodesk.Revit.DB.InstanceVoidCutUtils: records which void instance cuts which element.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class InstanceVoidCutUtils
    {
        /// <summary>The void cuts added (cutting instance, cut element), per document.</summary>
        public static List<Tuple<Document, ElementId, ElementId>> Cuts { get; } = new List<Tuple<Document, ElementId, ElementId>>();

        public static void AddInstanceVoidCut(Document document, Element element, Element cuttingInstance)
        {
            Cuts.Add(Tuple.Create(document, cuttingInstance.Id, element.Id));
        }
    }
}
