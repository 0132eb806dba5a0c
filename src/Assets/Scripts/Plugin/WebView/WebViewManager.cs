using UnityEngine;
using BrivaRex.WebView;
using System;

namespace BrivaRex.WebView
{

    /// <summary>
    /// Works on Android only, since every call goes through AndroidJavaClass.
    /// </summary>
    public class WebViewManager
    {


        private AndroidWV webView = new AndroidWV();

        public delegate void WebViewClosed(bool status);
        public event WebViewClosed webViewClosed;

        public void closeWebView()
        {
            webView.closeWebView();
        }

        public void loadWebView(string webURL, Func<string, string> redir, Action<string> handler = null)
        {
            // Always passes a pixel shift of 0.
            webView.loadWebView(webURL, 0, redir, handler);
        }

        /// <summary>
        /// Displays the web view.
        /// </summary>
        public void displayWebView()
        {
            webView.displayWebView();
        }
    }

}
