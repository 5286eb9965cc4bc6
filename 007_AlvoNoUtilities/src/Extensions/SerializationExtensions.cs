using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.Utilities.Extensions;

public static class SerializationExtensions
{
    /// <summary>
    /// The object as XML text.
    /// </summary>
    public static string SerializeXml(this object obj)
    {
        return Serializer.SerializeXml(obj);
    }
}
