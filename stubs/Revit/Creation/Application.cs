// Stand-in for Revit's Autodesk.Revit.Creation.Application: the session's factory of geometry objects.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public CurveArray NewCurveArray() => new CurveArray();
    }
}
