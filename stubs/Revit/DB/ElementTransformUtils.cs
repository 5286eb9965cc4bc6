// Stand-in for Revit's Autodesk.Revit.DB.ElementTransformUtils: moving and copying elements.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        /// <summary>Moves a line-based or point-based element by the vector (undone with the transaction).</summary>
        public static void MoveElement(Document document, ElementId elementId, XYZ translation)
        {
            var element = document.GetElement(elementId);
            switch (element?.Location)
            {
                case LocationCurve lc:
                    var curve = lc.Curve;
                    lc.Curve = curve.CreateTransformed(Transform.CreateTranslation(translation));
                    document.RecordUndo(() => lc.Curve = curve);
                    break;
                case LocationPoint lp:
                    var point = lp.Point;
                    lp.Point = point + translation;
                    document.RecordUndo(() => lp.Point = point);
                    break;
            }
        }

        /// <summary>Copies types between documents: a type whose name the target has is not copied.</summary>
        public static ICollection<ElementId> CopyElements(Document source, ICollection<ElementId> elementIds, Document destination, Transform transform, CopyPasteOptions options)
        {
            var result = new List<ElementId>();
            foreach (var id in elementIds)
            {
                var element = source.GetElement(id);
                if (element is FloorType floorType)
                    result.Add(new FloorType(destination, floorType.Name, floorType.Thickness).Id);
            }
            return result;
        }
    }
}
