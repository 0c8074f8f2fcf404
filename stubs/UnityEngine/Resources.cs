// Stands in for the Unity engine: UnityEngine.Resources (prefab JSON files under <dataPath>/Resources; blank sprites; .json text assets).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        /// <summary>Sprite: a blank placeholder named by the path; TextAsset: the path's .json file; else the prefab's root
        /// GameObject or its component T; null if missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // A missing path still gives a sprite; Unity gives null.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)LoadSprite(path);
            if (typeof(T) == typeof(TextAsset))
            {
                string json = Path.Combine(Application.dataPath, "Resources", path + ".json");
                return File.Exists(json) ? (T)(Object)new TextAsset(File.ReadAllText(json)) : null;
            }
            GameObject root = LoadPrefab(path);
            if (root == null) return null;
            if (root is T asset) return asset;
            return root.GetComponent<T>();
        }

        /// <summary>
        /// Always empty; Unity returns the matching assets under path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];

        internal static Sprite LoadSprite(string path)
        {
            if (!_sprites.TryGetValue(path, out Sprite sprite))
                _sprites[path] = sprite = new Sprite { name = path };
            return sprite;
        }

        internal static GameObject LoadPrefab(string path)
        {
            if (_prefabs.TryGetValue(path, out GameObject root)) return root;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            return PrefabLoader.Load(file, path, r => _prefabs[path] = r);
        }

        internal static void ClearCache()
        {
            _prefabs.Clear();
            _sprites.Clear();
        }
    }
}
