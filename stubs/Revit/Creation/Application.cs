// Stand-in for Revit's Autodesk.Revit.Creation.Application: the session's factory of geometry objects,
// category sets and parameter bindings.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public CurveArray NewCurveArray() => new CurveArray();

        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
    }
}
