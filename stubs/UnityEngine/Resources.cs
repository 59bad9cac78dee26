// Stand-in for the Unity engine (UnityEngine): Resources serves what the host registered, and
// text files found under a Resources folder beside the program as TextAssets.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Resources
    {
        private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        internal static void Register(string path, Object asset) => registered[path] = asset;

        internal static void Clear() => registered.Clear();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (registered.TryGetValue(path, out var asset)) return asset as T;
            foreach (var extension in new[] { ".txt", ".json", ".bytes" })
            {
                string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file) && typeof(T).IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
            }
            return null;
        }

        /// <summary>Every registered asset of the type whose path lies in the folder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            registered.Where(e => path == "" || e.Key == path || e.Key.StartsWith(path.TrimEnd('/') + "/"))
                .Select(e => e.Value).OfType<T>().ToArray();
    }

    public partial class TextAsset : Object
    {
        private readonly string m_Text;
        public TextAsset(string text) { m_Text = text; }
        public string text => m_Text;
    }
}
