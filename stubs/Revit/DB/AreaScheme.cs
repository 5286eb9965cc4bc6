// Stand-in for Revit's Autodesk.Revit.DB.AreaScheme: a named area scheme (gross building, rentable, ...).
namespace Autodesk.Revit.DB
{
    public class AreaScheme : Element
    {
        public AreaScheme(Document document, string name, bool isGrossBuildingArea) : base(document)
        {
            Name = name;
            IsGrossBuildingArea = isGrossBuildingArea;
        }

        public bool IsGrossBuildingArea { get; }
    }
}
