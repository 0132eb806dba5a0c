// Stand-in for Unity's Application, PlayerPrefs, SystemInfo and Screen: values come from this machine
// (culture, network interfaces, hardware) and the host may set them; PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    // The host may set the values that have setters (stand-in only); Host.Reset brings back the machine's own.
    public static class Application
    {
        static string persistentPath, streamingPath, product;
        static SystemLanguage? language;
        static NetworkReachability? reachability;

        static Application() => Host.Resetting += () =>
        {
            persistentPath = streamingPath = product = null; language = null; reachability = null;
        };

        /// <summary>
        /// Always true in this stub, whereas Unity gives false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying => true;

        public static string productName
        {
            get => product ?? Assembly.GetEntryAssembly()?.GetName().Name ?? "Game";
            set => product = value;
        }

        // A folder of this product's own under the temp folder, made when first asked for.
        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity, which keeps this folder in a per-platform user data location, the
                // stub uses a folder under the temp folder and creates it again on every read.
                string path = persistentPath ?? Path.Combine(Path.GetTempPath(), "unity3d", productName);
                Directory.CreateDirectory(path);
                return path;
            }
            set => persistentPath = value;
        }

        public static string streamingAssetsPath
        {
            get => streamingPath ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            set => streamingPath = value;
        }

        public static SystemLanguage systemLanguage
        {
            get => language ?? LanguageOf(CultureInfo.CurrentUICulture);
            set => language = value;
        }

        public static NetworkReachability internetReachability
        {
            get => reachability ?? DetectReachability();
            set => reachability = value;
        }

        static SystemLanguage LanguageOf(CultureInfo culture)
        {
            while (!culture.IsNeutralCulture && culture.Parent != culture) culture = culture.Parent;
            switch (culture.TwoLetterISOLanguageName)
            {
                case "zh": return culture.Name.Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                case "hr": case "sr": case "bs": return SystemLanguage.SerboCroatian;
            }
            string name = culture.EnglishName.Split(' ', '(')[0];
            return Enum.TryParse(name, out SystemLanguage result) ? result : SystemLanguage.Unknown;
        }

        static NetworkReachability DetectReachability()
        {
            var up = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up &&
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel).ToList();
            if (up.Count == 0) return NetworkReachability.NotReachable;
            return up.All(n => n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2)
                ? NetworkReachability.ReachableViaCarrierDataNetwork
                : NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    // Kept in memory, written to a file under persistentDataPath on Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs;
        static string loadedFrom;

        static PlayerPrefs() => Host.Resetting += () => prefs = null;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
    }

    public static class SystemInfo
    {
        public static string deviceModel =>
            ReadLine("/sys/class/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture + " " + Environment.MachineName;

        /// <summary>
        /// Fixed at Desktop here, whereas Unity reports the kind of device the player runs on.
        /// </summary>
        public static DeviceType deviceType => DeviceType.Desktop;

        public static string operatingSystem => RuntimeInformation.OSDescription;

        // In megabytes.
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));

        public static string processorType =>
            ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"))?.Split(':')[1].Trim()
            ?? RuntimeInformation.ProcessArchitecture.ToString();

        // No graphics device here: the name Unity gives when it runs without one.
        public static string graphicsDeviceName => "Null Device";

        public static int graphicsMemorySize => 0;

        static string ReadLine(string path) => ReadLines(path).FirstOrDefault()?.Trim();

        static IEnumerable<string> ReadLines(string path)
        {
            try { return File.ReadAllLines(path); }
            catch (Exception) { return new string[0]; }
        }
    }

    // The player's window size in pixels.
    public static class Screen
    {
        /// <summary>
        /// Fixed values here, whereas Unity reports the current window or screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }
}
