using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// 存档读写: &lt;persistentDataPath&gt;/&lt;name&gt;.json = {"type": type name, "data": the object}
/// </summary>
public class GL_FileReadWirte
{
    private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

    private string _path;

    public void Init(string name)
    {
        _path = Path.Combine(Application.persistentDataPath, name + ".json");
    }

    /// <summary>
    /// The saved object, or null when there is no file or it cannot be read.
    /// </summary>
    public object Read()
    {
        if (!File.Exists(_path))
        {
            return null;
        }
        try
        {
            JsonNode file = JsonNode.Parse(File.ReadAllText(_path));
            Type type = Type.GetType((string)file["type"]);
            return file["data"].Deserialize(type, _options);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void Wirte(object obj)
    {
        JsonObject file = new JsonObject();
        file["type"] = obj.GetType().FullName;
        file["data"] = JsonSerializer.SerializeToNode(obj, obj.GetType(), _options);
        File.WriteAllText(_path, file.ToJsonString());
    }
}
