// Replacement for the outside asset BayatGames.SaveGameFree (SaveGame): Save writes a value's public
// fields as JSON to a file named by its identifier under Application.persistentDataPath; Load reads
// it back, or returns the default where there is no file; DeleteAll removes the saves.
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier);

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(obj, options));
        }

        public static T Load<T>(string identifier, T defaultValue)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path)) return defaultValue;
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
        }

        public static void DeleteAll()
        {
            if (!Directory.Exists(Application.persistentDataPath)) return;
            foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
        }
    }
}
