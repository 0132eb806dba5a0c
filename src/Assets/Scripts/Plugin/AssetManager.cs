using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.IO;

namespace BrivaRex
{
    /// <summary>
    /// Holds one asset bundle at a time. It is loaded from a local copy under persistentDataPath,
    /// or it is downloaded from uri plus the bundle name and saved there first.
    /// </summary>
    public class AssetManager
    {
        private string uri;
        private AssetBundle assetBundle;
        private AssetBundleRequest bundleRequest;
        private string localStoragePath = Application.persistentDataPath + "/DownloadedAssetBundles";
        public AssetManager(string uri)
        {
            this.uri = uri;
        }

        /// <summary>
        /// Returns null if loading throws, including when no bundle has been loaded yet.
        /// </summary>
        public UnityEngine.Object LoadAsset(string assetName)
        {
            try
            {
                bundleRequest= this.assetBundle.LoadAssetAsync(assetName);
                CheckLoadingDone();
            }
            catch (Exception)
            {
                return null;
            }
            return bundleRequest.asset;
        }

        IEnumerator CheckLoadingDone()
        {
            yield return bundleRequest;
        }

        /// <summary>
        /// Gets asset names.
        /// </summary>
        /// <returns>The asset names.</returns>
        public string[] GetAssetNames()
        {
            // Returns null rather than an empty array when no bundle is loaded.
            if (this.assetBundle != null)
            {
                return this.assetBundle.GetAllAssetNames();
            }
            return null;
        }

        /// <summary>
        /// Frees up memory which was allocated in the previous session.
        /// </summary>
        public void UnloadAssets()
        {
            if (this.assetBundle)
            {
                // Passing true also destroys objects already loaded from the bundle, so existing
                // references to them stop working.
                this.assetBundle.Unload(true);
            }
        }

        /// <summary>
        /// Loads the scene from bundle.
        /// </summary>
        public void LoadSceneFromBundle()
        {
            // Requires a loaded bundle. Only the first scene path in a scene bundle is loaded.
            if (this.assetBundle.isStreamedSceneAssetBundle)
            {
                Debug.Log("isStreamedSceneAssetBundle " + this.assetBundle.isStreamedSceneAssetBundle);
                SceneManager.LoadSceneAsync(this.assetBundle.GetAllScenePaths()[0]);
            }
        }

        /// <summary>
        /// Matches only the text after the last '/', so the name must be exactly equal, case
        /// included. When the folder is missing it creates it and returns false, which leaves the
        /// folder ready for File.Create.
        /// </summary>
        bool IsBundlePresent(string bundleName)
        {
            if (Directory.Exists(localStoragePath))
            {
                string[] fileArray = Directory.GetFiles(localStoragePath);
                string filename = null;
                foreach (string filePath in fileArray)
                {
                    filename = filePath.Substring(filePath.LastIndexOf('/') + 1);
                    Debug.Log("file " + filename);
                    if (filename.Equals(bundleName))
                    {
                        return true;
                    }
                }
            }
            else
            {
                Directory.CreateDirectory(localStoragePath);
            }
            return false;
        }
        public IEnumerator DownloadOrLoadAssetBundle(string assetBundleName)
        {

            string bundlePath = localStoragePath + "/" + assetBundleName;
            Debug.Log("bundle path " + bundlePath);
            if (IsBundlePresent(assetBundleName))
            {
                yield return assetBundle = AssetBundle.LoadFromFile(bundlePath);
                Debug.Log("assetBundle " + assetBundle);
            }
            else
            {
                // uri is joined with no separator, so it must end with '/' for a plain bundle
                // name.
                string url = uri + assetBundleName;
                if (!File.Exists(bundlePath))
                {
                    WWW www = new WWW(url);
                    while (!www.isDone)
                    {
                        // Reports whole percent once per frame, e.g. progress 0.456 gives 45.
                        if (downloadProgress != null)
                            downloadProgress((int)(www.progress * 100));
                        yield return null;
                    }
                    // A failed or empty download writes nothing and leaves assetBundle as it was.
                    if (www.error == null && www.bytesDownloaded > 0)
                    {
                        using (FileStream fs = File.Create(bundlePath))
                        {
                            byte[] file = www.bytes;
                            fs.Write(file, 0, file.Length);
                        }
                        // Checks the folder again after writing, so the bundle is loaded from the
                        // saved file.
                        if (IsBundlePresent(assetBundleName))
                        {
                            yield return assetBundle = AssetBundle.LoadFromFile(bundlePath);
                            Debug.Log("assetBundle " + assetBundle);
                        }
                    }
                }
            }
        }
        public delegate void DownloadProgressEventListener(int progress);
        public event DownloadProgressEventListener downloadProgress; 
    }
}
