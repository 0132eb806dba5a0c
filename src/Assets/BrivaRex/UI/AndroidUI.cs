using UnityEngine;

namespace BrivaRex.UI
{
    /// <summary>
    /// Thin wrapper that forwards each request to the Java plugin instance. The first call of any
    /// method creates that instance through NativePluginManager.
    /// </summary>
    public class AndroidUI
    {

        public void showDialog(string[] strings, System.Action<string> handler = null)
        {
            NativePluginManager.PluginInstance.Call("showDialog",strings,new DialogCallback(handler));
        }

        public void showParentalDialog(string[] strings, System.Action<string> handler = null)
        {
            NativePluginManager.PluginInstance.Call("showParentalDialog",strings,new DialogCallback(handler));
        }

        public void showConsentDialog(string serviceUrl, string privacyUrl, System.Action<string> handler = null)
        {
            NativePluginManager.PluginInstance.Call("showConsentDialog",serviceUrl,privacyUrl,new DialogCallback(handler));
        }

        public void showConsentUpdateDialog(string url, string status, System.Action<string> handler = null)
        {
            NativePluginManager.PluginInstance.Call("showConsentUpdateDialog",url,status,new DialogCallback(handler));
        }

        public void sendEmail(string body, string subject, string sendTo)
        {
            Debug.Log("sendEmail android ui");
            NativePluginManager.PluginInstance.Call("sendEmail",body,subject,sendTo);
        }
    }

    /// <summary>
    /// Proxy that lets Java call back into C#. The interface name given to base must match the Java
    /// interface exactly, or the plugin cannot deliver taps.
    /// </summary>
    class DialogCallback : AndroidJavaProxy
    {

        private System.Action<string> alertHandler;

        public DialogCallback(System.Action<string> alertHandlerIn) : base("com.zendaro.unity.AlertViewCallback")
        {
            alertHandler = alertHandlerIn;
        }

        public void onButtonTapped(string btn)
        {
            Debug.Log("Button tapped: " + btn);
            // Every handler is optional, so with no handler a tap is only logged.
            if(alertHandler != null)
                alertHandler.Invoke(btn);    
        }    
    }
}
