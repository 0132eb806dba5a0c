using UnityEngine;
using System;

namespace BrivaRex.WebView
{
    /// <summary>
    /// Implements the Java interface com.zendaro.unity.WebViewCallback. Java calls closeBrowserView
    /// and redirectURL by these exact names. Each instance keeps only the handler chosen by its
    /// constructor.
    /// </summary>
    public class WebViewCallback : AndroidJavaProxy
    {
        private Action<int> closeBrowserHandler;
        private Action<string> urlHandler;

        public Func<string, string> redirect;

        public WebViewCallback(Action<int> closeBrowserHandlerIn) : base("com.zendaro.unity.WebViewCallback")
        {
            closeBrowserHandler = closeBrowserHandlerIn;
        }

        public WebViewCallback(Action<String> urlHandlerIn) : base("com.zendaro.unity.WebViewCallback")
        {
            urlHandler = urlHandlerIn;
        }

        public void closeBrowserView(int result)
        {
            if (closeBrowserHandler != null) 
                closeBrowserHandler(result);
        }

        public string redirectURL(string url)
        {
            Debug.Log("Redirecting to " + url);
            // Throws if redirect was never assigned.
            return redirect(url);
        }
    }
}
