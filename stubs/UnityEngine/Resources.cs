// Stand-in for the Unity engine (UnityEngine): Resources.Load over the files of every folder named Resources
// under the root the host sets (merged as Unity merges them), TextAsset and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static string root;
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, List<string>> files;

        internal static void Reset()
        {
            prefabs.Clear();
            loaded.Clear();
            files = null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // By path without extension and without regard to case; what the file is decides what it gives.
        public static Object Load(string path, Type type)
        {
            string key = path.Replace('\\', '/').ToLowerInvariant();
            GameObject prefab;
            if (prefabs.TryGetValue(key, out prefab))
            {
                return type.IsAssignableFrom(typeof(GameObject)) ? prefab : null;
            }
            List<string> found;
            if (!Index().TryGetValue(key, out found))
            {
                return null;
            }
            foreach (string file in found)
            {
                Object asset = Read(file, type);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        static Dictionary<string, List<string>> Index()
        {
            if (files != null)
            {
                return files;
            }
            files = new Dictionary<string, List<string>>();
            if (root == null || !Directory.Exists(root))
            {
                return files;
            }
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string[] parts = Path.GetRelativePath(root, file).Replace('\\', '/').Split('/');
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    if (parts[i] == "Resources")
                    {
                        string rest = string.Join("/", parts, i + 1, parts.Length - i - 1);
                        string key = Path.ChangeExtension(rest, null).ToLowerInvariant();
                        List<string> list;
                        if (!files.TryGetValue(key, out list))
                        {
                            files[key] = list = new List<string>();
                        }
                        list.Add(file);
                    }
                }
            }
            return files;
        }

        static Object Read(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            // Only .json and .txt files become TextAssets here; Unity also gives TextAssets for
            // other extensions, such as .bytes, .csv and .xml.
            if ((ext == ".json" || ext == ".txt") && type.IsAssignableFrom(typeof(TextAsset)))
            {
                return Cached(file, () => new TextAsset(File.ReadAllText(file)) { name = name });
            }
            if (ext == ".png" && type == typeof(Sprite))
            {
                Texture2D texture = (Texture2D)Read(file, typeof(Texture2D));
                return Cached(file + "#sprite", () => Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
            }
            if (ext == ".png" && type.IsAssignableFrom(typeof(Texture2D)))
            {
                return Cached(file, () =>
                {
                    // Only the width and height are read from the PNG header, so the texture has a
                    // size but no pixels, unlike Unity, which loads the image data.
                    byte[] head = new byte[24];
                    using (FileStream stream = File.OpenRead(file))
                    {
                        stream.ReadExactly(head, 0, 24);
                    }
                    return new Texture2D(BigEndian(head, 16), BigEndian(head, 20)) { name = name };
                });
            }
            if (ext == ".wav" && type.IsAssignableFrom(typeof(AudioClip)))
            {
                // The clip gets a name and a length but no sample data, unlike a clip that Unity
                // imports.
                return Cached(file, () => new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file)) });
            }
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            Object asset;
            if (!loaded.TryGetValue(key, out asset))
            {
                loaded[key] = asset = make();
            }
            return asset;
        }

        static int BigEndian(byte[] data, int at)
        {
            return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
        }

        // Seconds: the size of the data chunk over the byte rate of the fmt chunk.
        static float WavLength(byte[] data)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= data.Length;)
            {
                string id = Encoding.ASCII.GetString(data, at, 4);
                int size = BitConverter.ToInt32(data, at + 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(data, at + 16);
                }
                else if (id == "data" && byteRate > 0)
                {
                    return size / (float)byteRate;
                }
                at += 8 + size + (size & 1);
            }
            return 0;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        // Fills the public fields.
        public static T FromJson<T>(string json)
        {
            // System.Text.Json also sets public properties that have setters and leaves private
            // fields alone. Unity's JsonUtility fills only fields, including private ones marked
            // SerializeField.
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
