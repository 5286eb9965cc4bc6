using System;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Utilities.Extensions;

public static class TypeExtensions
{
    /// <summary>
    /// An object of this type read from a file of the add-in's user data folder (null when missing).
    /// </summary>
    public static object DeserializeXml(this Type type, string fileName)
    {
        return ApplicationData.DeserializeXml(type, fileName);
    }
}
