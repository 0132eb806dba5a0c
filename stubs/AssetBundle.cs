// Stand-in for Unity's AssetBundle (here a bundle file is a zip archive whose entries are its assets, .unity entries
// its scenes) and for SceneManager.LoadSceneAsync, which records the scene it loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        readonly List<Object> loadedAssets = new List<Object>();

        // The bundle at that path, or null (with an error) when it can't be read.
        public static AssetBundle LoadFromFile(string path)
        {
            try
            {
                var bundle = new AssetBundle { name = Path.GetFileName(path) };
                using (ZipArchive zip = ZipFile.OpenRead(path))
                    foreach (ZipArchiveEntry entry in zip.Entries.Where(e => e.Name != ""))
                        using (var stream = entry.Open())
                        using (var memory = new MemoryStream())
                        {
                            stream.CopyTo(memory);
                            bundle.entries[entry.FullName] = memory.ToArray();
                        }
                return bundle;
            }
            catch (Exception)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
        }

        public bool isStreamedSceneAssetBundle => entries.Keys.Any(IsScene);

        // Lower-case paths of the assets (scenes are listed by GetAllScenePaths).
        public string[] GetAllAssetNames() => entries.Keys.Where(k => !IsScene(k)).Select(k => k.ToLowerInvariant()).ToArray();

        public string[] GetAllScenePaths() => entries.Keys.Where(IsScene).ToArray();

        // The asset found by its path or its file name (with or without extension), case ignored.
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            string key = entries.Keys.Where(k => !IsScene(k)).FirstOrDefault(k =>
                string.Equals(k, name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(Path.GetFileName(k), name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase));
            TextAsset asset = null;
            if (key != null)
            {
                asset = new TextAsset(entries[key]) { name = Path.GetFileNameWithoutExtension(key) };
                loadedAssets.Add(asset);
            }
            return new AssetBundleRequest(asset);
        }

        // Frees the bundle; with true, the assets loaded from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var asset in loadedAssets) DestroyImmediate(asset);
            loadedAssets.Clear();
            entries.Clear();
            DestroyImmediate(this);
        }

        static bool IsScene(string path) => path.EndsWith(".unity", StringComparison.OrdinalIgnoreCase);
    }

    // Loading from the bundle's memory ends at once: the request is done when made.
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; }

        internal AssetBundleRequest(Object asset) { this.asset = asset; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        static SceneManager() => Host.Resetting += () => active = default;

        public static Scene GetActiveScene() => active;

        // Records the loaded scene (its name is the file name without extension); the load is done at once.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            active = new Scene { name = Path.GetFileNameWithoutExtension(sceneName) };
            return new AsyncOperation();
        }
    }
}
