// Stand-in for Game Data Editor's runtime (GameDataEditor): reads the JSON data file through
// Resources, lists keys by schema, and fills the game's data classes' public fields by name. An item
// named in another is loaded by its key; each loaded entry is kept, so changes last for the run and
// the same key gives the same object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        internal static Dictionary<string, JsonElement> data = new Dictionary<string, JsonElement>();
        public static readonly GDEDataDictionary DataDictionary = new GDEDataDictionary();

        public static bool Init(string dataFile)
        {
            var asset = Resources.Load<TextAsset>(dataFile);
            if (asset == null) return false;
            data = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(asset.text);
            DataDictionary.loaded.Clear();
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            JsonElement s;
            dataKeys = data.Where(e => e.Value.TryGetProperty("_gdeSchema", out s) && s.GetString() == schema).Select(e => e.Key).ToList();
            return dataKeys.Count > 0;
        }
    }

    public class GDEDataDictionary
    {
        internal readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public bool TryGetCustom<T>(string key, out T value) where T : class, new()
        {
            value = Get(typeof(T), key) as T;
            return value != null;
        }

        object Get(Type type, string key)
        {
            object item;
            JsonElement entry;
            if (loaded.TryGetValue(key, out item)) return item;
            if (key == null || !GDEDataManager.data.TryGetValue(key, out entry)) return null;
            item = loaded[key] = Activator.CreateInstance(type);
            foreach (var field in type.GetFields())
            {
                JsonElement v;
                if (field.Name == "Key") field.SetValue(item, key);
                else if (entry.TryGetProperty(field.Name, out v)) field.SetValue(item, Value(field.FieldType, v));
            }
            return item;
        }

        object Value(Type type, JsonElement v)
        {
            if (type == typeof(string)) return v.ToString();
            if (type == typeof(Color))
            {
                var c = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                return new Color(c[0], c[1], c[2], c[3]);
            }
            if (type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in v.EnumerateArray()) list.Add(Value(type.GetGenericArguments()[0], x));
                return list;
            }
            return type.IsClass ? Get(type, v.GetString()) : v.Deserialize(type);
        }
    }
}
