using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace AlvoNo.ElementUtils
{
    public static class CreateElementUtils
    {
        public static class CreateFamilyInstanceUtils
        {
            /// <summary>
            /// Places the family type hosted by the element; the type is activated first, as Revit
            /// requires before the first instance.
            /// </summary>
            public static FamilyInstance NewFamilyInstance(Document document, XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
            {
                if (!symbol.IsActive)
                {
                    symbol.Activate();
                }
                return document.Create.NewFamilyInstance(location, symbol, referenceDirection, host, structuralType);
            }
        }
    }
}
