using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class TransformationUtils
    {
        /// <summary>
        /// Moves the element by the vector; a zero vector leaves it.
        /// </summary>
        public static void Move(this Document doc, Element element, XYZ translation)
        {
            if (element != null && translation != null && !translation.IsZeroLength())
            {
                ElementTransformUtils.MoveElement(doc, element.Id, translation);
            }
        }
    }
}
