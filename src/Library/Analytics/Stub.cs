using UnityEngine;

public static class Stub
{
    public static void LogEvent(string name, params string[] parameters)
    {
        // Events raised before the plugin is ready are dropped, not queued.
        if (BrivaRex.PluginManager.IsReady)
            BrivaRex.PluginManager.Instance.analytics.LogEvent(name, parameters);
    }
    public static void Log(string logText, params object[] parameters)
	{
		// string.Format throws if logText refers to more parameters than are passed.
		Debug.Log(string.Format(logText, parameters));
	}

	public static void LogError(string logText, params object[] parameters) {
		Debug.LogError(string.Format(logText, parameters));
	}
}
