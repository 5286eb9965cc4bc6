using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace AlvoNo.Utilities.SerializationUtils;

/// <summary>
/// XML serialization of settings and stored data, to files and to strings.
/// </summary>
public static class Serializer
{
    public static void SerializeXml(object obj, string fileName)
    {
        var serializer = new XmlSerializer(obj.GetType());
        using (var writer = new StreamWriter(fileName, false, Encoding.UTF8))
        {
            serializer.Serialize(writer, obj);
        }
    }

    public static string SerializeXml(object obj)
    {
        var serializer = new XmlSerializer(obj.GetType());
        using (var writer = new StringWriter())
        {
            serializer.Serialize(writer, obj);
            return writer.ToString();
        }
    }

    /// <summary>
    /// Reads an object of the given type from a file. A missing file gives null. A file that cannot
    /// be read throws when throwException is set and gives null otherwise; with
    /// useCanDeserializeToCheck a file of another root element gives null without reading it.
    /// </summary>
    public static object DeserializeXml(Type type, string fileName, bool throwException, bool useCanDeserializeToCheck)
    {
        if (!File.Exists(fileName))
        {
            return null;
        }
        try
        {
            var serializer = new XmlSerializer(type);
            using (var reader = XmlReader.Create(fileName))
            {
                if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
                {
                    return null;
                }
                return serializer.Deserialize(reader);
            }
        }
        catch
        {
            if (throwException)
            {
                throw;
            }
            return null;
        }
    }

    /// <summary>
    /// Reads an object of the given type from XML text.
    /// </summary>
    public static object DeserializeXml(string xml, Type type, bool throwException)
    {
        try
        {
            var serializer = new XmlSerializer(type);
            using (var reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }
        catch
        {
            if (throwException)
            {
                throw;
            }
            return null;
        }
    }
}
