// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.ContainerType: a field's shape.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum ContainerType
    {
        Simple = 0,
        Array = 1,
        Map = 2
    }
}
