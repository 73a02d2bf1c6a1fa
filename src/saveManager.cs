/*
 * Binary save helpers. saveManagerManager.save serializes an object into a .save file in a folder
 * under Application.persistentDataPath, creating the folder if needed. load reads a file from a
 * full path and returns null if the file is missing or deserializing throws. Both use a formatter
 * from GetBinaryFormatter, which registers vector3Save for Vector3 and quaternionSave for
 * Quaternion. saveManagerManagerManager is a singleton created on first access to current.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

[System.Serializable]
public class saveManager
{
    public void store()
    {

    }

    public void load()
    {

    }
}

[System.Serializable]
public class saveManagerManagerManager
{
    private static saveManagerManagerManager _current;

    public static saveManagerManagerManager current
    {
        get
        {
            if(_current == null)
            {
                // Created lazily on the first read and reused afterwards.
                _current = new saveManagerManagerManager();
            }
            return _current;
        }
    }

}

public static class saveManagerManager
{
    public static bool save(string saveName,object saveData)
    {
        BinaryFormatter formatter = GetBinaryFormatter();

        if(!Directory.Exists(Application.persistentDataPath + "/zenmeria.penisDentSaves"))
        {
            // CreateDirectory runs only when the folder is missing.
            Directory.CreateDirectory(Application.persistentDataPath + "/zenmeria.penisDentSaves");
        }

        using FileStream file = File.Create(Application.persistentDataPath + "/zenmeria.penisDentSaves/" + saveName + ".save");


        // Returns true whenever Serialize doesn't throw; a failure propagates as an exception
        // rather than a false result.
        formatter.Serialize(file, saveData);
        file.Close();

        return true;
    }

    /// <summary>
    /// Takes a full file path, not the bare name that save takes, so callers must rebuild the
    /// folder and ".save" suffix themselves.
    /// </summary>
    public static object load(string path)
    {
        if (!File.Exists(path))
        {
            Debug.LogError("you dumb asf, there aint no file in " + path + ", you fucking brainlet");
            return null;
        }

        BinaryFormatter formatter = GetBinaryFormatter();

        FileStream file=new FileStream(path,FileMode.Open);

        try
        {
            object save = formatter.Deserialize(file);
            file.Close();
            return save;
        }
        catch (Exception e)
        {
            // On a failed deserialize the stream is closed before returning null, so the file
            // isn't left open.
            Debug.LogErrorFormat("BAM! aint workin {0}: {1}", path, e.Message);
            file.Close();
            return null;
        }
    }

    public static BinaryFormatter GetBinaryFormatter()
    {
        BinaryFormatter formatter = new BinaryFormatter();

        SurrogateSelector selector = new SurrogateSelector();

        vector3Save vector3save = new vector3Save();

        quaternionSave quaternionSaveShit = new quaternionSave();

        // Surrogates are matched by type, and the All context applies them in every streaming
        // context.
        selector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), vector3save);
        selector.AddSurrogate(typeof(Quaternion), new StreamingContext(StreamingContextStates.All), quaternionSaveShit);
        formatter.SurrogateSelector = selector;

        return formatter;
    }
}


[System.Serializable]
public class quaternionSave : ISerializationSurrogate
{
    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        Quaternion q = (Quaternion)obj;
        // The four components are stored under the names "x", "y", "z" and "w", which
        // SetObjectData reads back.
        info.AddValue("x", q.x);
        info.AddValue("y", q.y);
        info.AddValue("z", q.z);
        info.AddValue("w", q.w);
    }

    public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // Quaternion is a struct, so unboxing copies it. The field writes affect only q until it
        // is reboxed and returned, and the formatter uses the returned object.
        Quaternion q = (Quaternion)obj;
        q.x = (float)info.GetValue("x", typeof(float));
        q.y = (float)info.GetValue("y", typeof(float));
        q.z = (float)info.GetValue("z", typeof(float));
        q.w = (float)info.GetValue("w", typeof(float));
        obj = q;
        return obj;
    }
}
