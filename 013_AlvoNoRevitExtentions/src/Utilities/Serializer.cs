namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// XML text of the objects the add-ins store in elements.
/// </summary>
public static class Serializer
{
    public static string SerializeXml(object obj)
    {
        return AlvoNo.Utilities.SerializationUtils.Serializer.SerializeXml(obj);
    }
}
