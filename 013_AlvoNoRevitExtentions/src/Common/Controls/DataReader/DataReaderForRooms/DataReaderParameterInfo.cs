using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;

/// <summary>
/// The kind of a type table's column: the spec of its parameter and the unit its values are
/// typed in. Columns of text have no unit.
/// </summary>
public class DataReaderParameterInfo
{
    public ForgeTypeId parameterType;
    public ForgeTypeId unitType;
    public ForgeTypeId displayUnitType;
}
