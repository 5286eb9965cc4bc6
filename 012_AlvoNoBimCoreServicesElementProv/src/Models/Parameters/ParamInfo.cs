using AlvoNo.BimCore.Enums;
using Autodesk.Revit.DB;

namespace AlvoNo.BimCore.Models.Parameters;

/// <summary>
/// Describes a parameter by its unique id and name.
/// </summary>
public class ParamInfo
{
    public ParamInfo()
    {
    }

    public ParamInfo(string uid, string name)
    {
        Uid = uid;
        Name = name;
    }

    public string Uid { get; set; }
    public string Name { get; set; }
    public ParameterSource Source { get; set; }
    public StorageType ParamStorageType { get; set; }
    public bool IsReadOnly { get; set; }
}
