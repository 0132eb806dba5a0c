using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BrivaRex.Analytics
{
    public class AnalyticsManager
    {
        private Flurry.Flurry flurry;

        public AnalyticsManager()
        {			
			flurry = new Flurry.Flurry ();
			flurry.init ();
        }

        public void LogEvent(string eventName)
        {
            // Nothing is sent to Flurry in debug builds.
            if (Debug.isDebugBuild) return;

			PluginManager.Instance.RunAsCoroutine (() => {
				PluginManager.Log("Analytics Event : " + eventName);
				
				flurry.LogEvent(eventName);
			});


        }

        /// <summary>
        /// Parameters are read as key, value pairs. For ("level", "3", "mode") only {level: 3} is
        /// sent, and "mode" appears only in the log line.
        /// </summary>
        public void LogEvent(string eventName, params string[] parameters)
        {
			if (PluginManager.IsDebugBuild) return;

			PluginManager.Instance.RunAsCoroutine (() => {
				Dictionary<string, string> paramList = new Dictionary<string, string>();
				for (int i = 0; i < parameters.Length - 1; i += 2)
				{
					// A repeated key makes Dictionary.Add throw inside the coroutine, so that
					// event is not sent.
					paramList.Add(parameters[i], parameters[i + 1]);
				}

				PluginManager.Log("Analytics Event : " + eventName + ", " + string.Join(", ", parameters));

				flurry.LogEvent(eventName, paramList);
			});
        }

        public void LogEvent(string eventName, bool isTimed)
        {
			if (Debug.isDebugBuild) return;

			PluginManager.Instance.RunAsCoroutine (() => {
				PluginManager.Log("Analytics Event : " + eventName + ", " + isTimed);
				
				flurry.LogEvent (eventName, isTimed);
			});
        }
    }
}
