// Replacement of the IniFile asset: one INI file, name + ".ini" in Application.persistentDataPath,
// loaded when the object is made and written whole on Save, each key behind its comment.
// The reading and writing are ini-parser-netstandard's.
using System.IO;
using IniParser;
using IniParser.Model;
using UnityEngine;

public class IniFile
{
    IniData Data = new IniData();

    public IniFile(string name)
    {
        if (File.Exists(PathOf(name)))
        {
            Data = new FileIniDataParser().ReadFile(PathOf(name));
        }
    }

    public string Get(string key, string defaultValue)
    {
        return Data.Global[key] ?? defaultValue;
    }

    public void Set(string key, string value, string comment)
    {
        Data.Global[key] = value;
        Data.Global.GetKeyData(key).Comments = new System.Collections.Generic.List<string> { comment };
    }

    public void Set(string key, float value, string comment)
    {
        Set(key, value.ToString(), comment);
    }

    public void Save(string name)
    {
        new FileIniDataParser().WriteFile(PathOf(name), Data);
    }

    static string PathOf(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".ini");
    }
}
