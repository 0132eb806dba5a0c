using UnityEngine;
using BrivaRex.WebView;
using System;

namespace BrivaRex.WebView
{
    /// <summary>
    /// Every method calls the Android plugin by name, so names and argument order must match the
    /// Java methods.
    /// </summary>
    public class AndroidWV
    {
        public void openWebView(string webURL, int pixelScale, Func<string, string> redir, Action<string> handler = null)
        {
            WebViewCallback viewcallback = new WebViewCallback(handler);
            // redirect must be set here, because redirectURL calls it without a null check.
            viewcallback.redirect = redir;
            NativePluginManager.PluginInstance.Call("showBrowserView", webURL, pixelScale, viewcallback);
        }

        /// <summary>
        /// The two overloads reach different Java methods. A call with no arguments picks the
        /// parameterless one below, not this one.
        /// </summary>
        public void closeWebView(Action<int> closeBrowserHandler = null)
        {
            NativePluginManager.PluginInstance.Call("closeBrowserView", new WebViewCallback(closeBrowserHandler));
        }

        public void closeWebView()
        {
            NativePluginManager.PluginInstance.Call("closeWebView");
        }

        public void loadWebView(string url, int pixelShift, Func<string, string> redir, Action<string> handler)
        {
            WebViewCallback viewcallback = new WebViewCallback(handler);
            viewcallback.redirect = redir;
            NativePluginManager.PluginInstance.Call("loadWebView", url, pixelShift, viewcallback);
        }

        public void displayWebView()
        {
            NativePluginManager.PluginInstance.Call("displayWebView");
        }
    }

}
