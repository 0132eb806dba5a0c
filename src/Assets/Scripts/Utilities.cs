using System;
using System.Collections;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;
using SimpleJSON;

namespace BrivaRex
{
    public static class Utilities {

        //HACK since an extension method cannot be used here, due to static methods being extended
        public static Coroutine StartCoroutine(IEnumerator coroutine)
        {
            // Needs PluginManager.Instance, so it works only after PluginManager's Awake.
            // Coroutines stop if that object is destroyed.
            return PluginManager.Instance.StartCoroutine(coroutine);
        }

        public static Coroutine GetDataFromCacheOrInternetOrAssets(string server, string path, Action<WWW> action)
        {
            return StartCoroutine(GetDataFromCacheOrInternetOrAssetsCoroutine(server, path, action));
        }

        /// <summary>
        /// Tries the persistent cache, then the network if it is reachable, then StreamingAssets.
        /// action gets the first success, or null if all fail. A network copy is cached so the next
        /// call finds it first.
        /// </summary>
        private static IEnumerator GetDataFromCacheOrInternetOrAssetsCoroutine(string server, string path, Action<WWW> action)
        {
            // Attempts to get from personalized cached path
            string filePath = Path.Combine(Application.persistentDataPath, path);
            WWW www = new WWW("file:///" + filePath);
            PluginManager.Log("Downloading from " + www.url);
            yield return www;
            if (www.error != null)
                PluginManager.Log(www.error);
            else
            {
                action(www);
                yield break;
            }

            PluginManager.Log("File not found at " + filePath);

            // If ReachableViaCarrierDataNetwork or ReachableViaLocalAreaNetwork tries to get it from the network
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
                Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                filePath = server + "/" + path;
                www = new WWW(filePath);
                PluginManager.Log("Downloading from " + www.url);
                yield return www;
                if (www.error != null)
                    PluginManager.Log(www.error);
                else
                {
                    // Saved before action runs. The folders in path must already exist under
                    // persistentDataPath.
                    SaveDataInPersistantStorage(path, www.bytes);
                    action(www);
                    yield break;
                }
            }

            // If file is not available in cache or internet fetch from assets
            filePath = Path.Combine(Application.streamingAssetsPath, path);
            www = new WWW(filePath.Contains("://") ? filePath : "file:///" + filePath);
            PluginManager.Log("Downloading from " + www.url);
            yield return www;
            if (www.error != null)
                PluginManager.Log(www.error);
            else
            {
                action(www);
                yield break;
            }

            // Failed
            action(null);
        }

        public static IEnumerator GET(string url, Action<WWW> action)
        {
            WWW www = new WWW(url);
            PluginManager.Log("Sending GET request to " + url);
            yield return www;
            action(www);
        }

        public static void SendGetRequest(string url, Action<WWW> action)
        {
            PluginManager.Instance.StartCoroutine(GET(url, action));
        }

        /// <summary>
        /// Joins with '/'. WriteAllBytes does not create missing folders.
        /// </summary>
        public static void SaveDataInPersistantStorage(string pathInStorage, byte[] data)
        {
            File.WriteAllBytes(Application.persistentDataPath + "/" + pathInStorage, data);
            PluginManager.Log("Saved " + pathInStorage);
        }

        public static void SaveTextInPersistantStorage(string pathInStorage, string content)
        {
            File.WriteAllText(Application.persistentDataPath + "/" + pathInStorage, content);
            PluginManager.Log("Saved " + pathInStorage);
        }

        public static void CheckInternetConnection(Action<bool> action)
        {
            StartCoroutine(checkInternetConnection(action));
        }

        /// <summary>
        /// Tries three hosts one after another. Returns true as soon as one responds without error,
        /// and false only when all three fail.
        /// </summary>
        static IEnumerator checkInternetConnection(Action<bool> action)
        {

            WWW www = new WWW("http://google.com");
            yield return www;
            if (www.error != null)
            {
                WWW www2 = new WWW("http://www.bing.com/");
                yield return www2;
                if (www2.error != null)
                {
                    WWW www3 = new WWW("http://www.baidu.com/");
                    yield return www3;
                    if (www3.error != null)
                    {
                        action(false);
                        yield break;
                    }

                }
            }
            action(true);
        }        
    }
}
