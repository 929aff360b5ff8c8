// Stand-in for UnityEngine.Resources: ScriptableObjects from Resources/<path>.json beside the
// assembly, blank art.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                var asset = (Object)JsonUtility.FromJson(File.ReadAllText(file), type);
                asset.name = Path.GetFileName(path);
                return asset;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
            // Gives a blank object for any path, even one with no asset; Unity returns null there.
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = Path.GetFileName(path);
            return art;
        }
    }
}
