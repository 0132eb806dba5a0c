using UnityEngine;

namespace BrivaRex.UI
{
    public class NativePluginManager
    {
        public const string packageName = "com.zendaro.unity";
        public const string pluginName = "com.zendaro.unity.BrivaRex";

        private static AndroidJavaClass _pluginClass = null;
        public static AndroidJavaClass PluginClass
        {
            get
            {
            // On first access the Java class is created and its static mainActivity is set to the
            // current Unity activity. PluginInstance relies on this running before getInstance.
            if (_pluginClass == null) {
                _pluginClass = new AndroidJavaClass(pluginName);
                AndroidJavaObject mainActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                _pluginClass.SetStatic("mainActivity", mainActivity);
            }
            return _pluginClass;
        }
        }

        private static AndroidJavaObject _pluginInstance = null;
        public static AndroidJavaObject PluginInstance
        {
            get
            {
            // The instance is cached after the first getInstance. A null result is fetched again
            // on the next access.
            if (_pluginInstance == null) {
                _pluginInstance = PluginClass.CallStatic<AndroidJavaObject>("getInstance");
            }
            return _pluginInstance;
        }
        }
    }
}
