// Stand-in for the Unity engine: Resources.Load of text files, ScriptableObjects filled from JSON by field name, and registered prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Engine.Prefab(path);
                return go == null || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            // Every other asset type, such as textures or audio clips, gives null here, where
            // Unity loads any asset type found at the path.
            if (type != typeof(Object) && type != typeof(TextAsset) && !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var key = type.FullName + ":" + path;
            if (Engine.assets.TryGetValue(key, out var cached)) return cached;
            var text = ReadText(path);
            if (text == null) return type == typeof(Object) ? Engine.Prefab(path) : null;
            Object asset;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = ScriptableObject.CreateInstance(type);
                Fill(asset, JsonMapper.ToObject(text));
            }
            else asset = new TextAsset(text);
            asset.nm = Path.GetFileName(path);
            return Engine.assets[key] = asset;
        }

        static string ReadText(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (var f in new[] { file + ".json", file + ".txt", file })
                if (File.Exists(f)) return File.ReadAllText(f);
            return null;
        }

        // Serialized fields (public or [SerializeField]) set from the JSON members of the same name.
        static void Fill(object target, JsonData json)
        {
            for (var t = target.GetType(); t != null && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && json.ContainsKey(f.Name))
                        f.SetValue(target, Convert(json[f.Name], f.FieldType));
        }

        static object Convert(JsonData d, Type t)
        {
            if (d == null) return null;
            if (t.IsArray)
            {
                var a = Array.CreateInstance(t.GetElementType(), d.Count);
                for (int i = 0; i < d.Count; i++) a.SetValue(Convert(d[i], t.GetElementType()), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < d.Count; i++) l.Add(Convert(d[i], t.GetGenericArguments()[0]));
                return l;
            }
            if (d.IsObject)
            {
                var o = Activator.CreateInstance(t, true);
                Fill(o, d);
                return o;
            }
            object v = d.IsString ? (string)d : d.IsBoolean ? (bool)d : d.IsInt ? (int)d : d.IsLong ? (long)d : (object)(double)d;
            if (t.IsEnum) return v is string s ? Enum.Parse(t, s) : Enum.ToObject(t, v);
            return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }
}
