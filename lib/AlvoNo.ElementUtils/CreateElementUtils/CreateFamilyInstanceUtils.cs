using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace AlvoNo.ElementUtils.CreateElementUtils
{
    public static class CreateFamilyInstanceUtils
    {
        /// <summary>
        /// Places the type at the point on the host, oriented along the direction; the type is activated first.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(Document doc, XYZ location, FamilySymbol symbol, XYZ direction, Element host, StructuralType structuralType)
        {
            if (!symbol.IsActive)
            {
                symbol.Activate();
            }
            return doc.Create.NewFamilyInstance(location, symbol, direction, host, structuralType);
        }
    }
}
