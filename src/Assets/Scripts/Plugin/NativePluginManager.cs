using UnityEngine;

namespace BrivaRex.WebView
{
    public class NativePluginManager
    {
        public const string packageName = "com.zendaro.unity";
        public const string pluginName = packageName + ".BrivaRex";

        private static AndroidJavaClass _pluginClass;
        /// <summary>
        /// On first access the current Unity activity is stored in the Java class's static
        /// mainActivity, before any plugin call can need it.
        /// </summary>
        public static AndroidJavaClass PluginClass
        {
            get {
                if (_pluginClass == null)
                {
                    _pluginClass = new AndroidJavaClass(pluginName);

                    AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                    _pluginClass.SetStatic<AndroidJavaObject>("mainActivity", activity);
                }
                return _pluginClass;
            }
        }

        private static AndroidJavaObject _pluginInstance;
        public static AndroidJavaObject PluginInstance
        {
            get
            {
                if (_pluginInstance == null)
                {
                    // Comes from the Java static getInstance and is cached. First access also runs
                    // the PluginClass setup.
                    _pluginInstance = PluginClass.CallStatic<AndroidJavaObject>("getInstance");
                }
                return _pluginInstance;
            }
        }
    }
}
