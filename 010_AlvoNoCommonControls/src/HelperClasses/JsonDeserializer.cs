using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

using Newtonsoft.Json;

namespace AlvoNo.CommonControls.HelperClasses;

/// <summary>
/// Class containing functions to deserialize json content into Objects
/// </summary>
/// <typeparam name="T"> Object, in which, Json has to be deserialized </typeparam>
public class JsonDeserializer<T>
{
    /// <summary>
    /// Downloads and deserialize JSON content from the specified URL.
    /// </summary>
    /// <param name="url"> URL of the content </param>
    /// <returns> Object as defined in <typeparamref name="T"/> </returns>
    public static T DeserializeJsonFromUrl(string url)
    {
        // Download failures propagate to the caller; only JSON parsing failures below turn into
        // default.
        using var webClient = new WebClient();
        var data = webClient.DownloadData(url);
        // Bytes are always decoded as UTF-8, whatever charset the response declares.
        var jsonData = Encoding.UTF8.GetString(data);

        try
        {
            return JsonConvert.DeserializeObject<T>(jsonData);
        }
        catch (Exception)
        {
            // Null for reference types, so callers cannot tell a parse failure from a JSON "null".
            return default(T);
        }
    }

    /// <summary>
    /// Deserializes a JSON file from the specified path into a list of type "T"
    /// </summary>
    /// <param name="path">the path of the file in filesystem</param>
    /// <returns> List of T Objects </returns>
    public static List<T> DeserializeJsonFromPathList(string path)
    {
        // Not guarded: a missing file or malformed JSON throws, and a JSON "null" yields a null
        // list.
        return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path));
    }

    /// <summary>
    /// Deserializes a JSON file from the specified path into type T.
    /// </summary>
    /// <param name="path">the path of the file in filesystem </param>
    /// <returns> Object T </returns>
    public static T? DeserializeJsonFromPath(string path)
    {
        // Unlike DeserializeJson, read and parse errors are thrown rather than turned into
        // default.
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }

    /// <summary>
    /// Deserializes a given JSON string into type <typeparamref name="T"/>.
    /// </summary>
    /// <param name="json"> Json String </param>
    /// <returns> Object <typeparamref name="T"/></returns>
    public static T? DeserializeJson(string json)
    {
        try
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
        catch
        {
            // Any exception is swallowed here, so invalid input never reaches the caller as an
            // error.
            return default(T);
        }
    }

    /// <summary>
    /// Returns null instead of throwing, for example on a self-referencing object graph.
    /// </summary>
    public static string? Serialize(object json)
    {
        try
        {
            return JsonConvert.SerializeObject(json);
        }
        catch
        {
            return null;
        }
    }
}
