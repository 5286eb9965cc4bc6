// Stand-in for Revit's Autodesk.Revit.DB.RoofBase: a roof.
namespace Autodesk.Revit.DB
{
    public class RoofBase : HostObject
    {
        public RoofBase(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Roofs);
        }
    }
}
