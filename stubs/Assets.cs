// Stand-in for Unity's Resources.Load and the asset types it gives (TextAsset, AudioClip, Sprite, Font),
// read from the "Resources" folder of the build output (the game's Assets/Resources, copied there).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] bytes) { data = bytes; }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }

        // UTF-8, without a byte order mark (as Unity gives it).
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Font : Object { }

    public static class Resources
    {
        static readonly Dictionary<Type, string[]> extensions = new Dictionary<Type, string[]>
        {
            { typeof(TextAsset), new[] { ".txt", ".csv", ".json", ".xml", ".html", ".htm", ".yaml", ".bytes", ".fnt" } },
            { typeof(AudioClip), new[] { ".wav", ".mp3", ".ogg", ".aif", ".aiff" } },
            { typeof(Sprite), new[] { ".png", ".jpg", ".jpeg", ".psd", ".tga", ".gif", ".bmp" } },
            { typeof(Font), new[] { ".ttf", ".otf" } },
        };

        // Loading the same asset again gives the same object, as long as it lives.
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((path, typeof(T)), out var cached) && cached)
                return (T)cached;
            foreach (var kind in extensions.Where(k => typeof(T).IsAssignableFrom(k.Key)))
            {
                string file = kind.Value.Select(ext => Path.Combine(Root, path + ext)).FirstOrDefault(File.Exists);
                if (file == null) continue;
                Object asset = Read(kind.Key, file);
                asset.name = Path.GetFileNameWithoutExtension(file);
                loaded[(path, typeof(T))] = asset;
                return (T)asset;
            }
            return null;
        }

        static Object Read(Type kind, string file)
        {
            if (kind == typeof(TextAsset)) return new TextAsset(File.ReadAllBytes(file));
            // Audio clips, sprites and fonts here carry none of the file's contents, unlike the
            // assets Unity loads.
            if (kind == typeof(AudioClip)) return new AudioClip();
            if (kind == typeof(Sprite)) return new Sprite();
            return new Font();
        }
    }
}
