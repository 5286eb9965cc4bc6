// Stand-in for Revit's Autodesk.Revit.DB.BuiltInCategory: the categories the add-ins name.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Levels = -2000240,
        OST_Floors = -2000032,
        OST_Rooms = -2000160,
        OST_Areas = -2003200,
        OST_MEPSpaces = -2003600,
        OST_StructuralFraming = -2001320,
        OST_Grids = -2000220,
        OST_Lines = -2000051,
        OST_Phases = -2000850,
        OST_Views = -2000279,
        OST_Doors = -2000023,
        OST_Windows = -2000014,
        OST_AreaSchemeLines = -2000079,
        OST_GenericModel = -2000151,
        OST_PlumbingFixtures = -2001160,
        OST_Roofs = -2000035,
        OST_StructuralFoundation = -2001300,
        OST_StructuralColumns = -2001330,
        OST_CLines = -2000530,
        OST_ProjectInformation = -2003101,
    }
}
