using System.Collections;
using UnityEngine;

namespace BrivaRex
{
    using Localization.CSV;
    using UI;
    using Analytics;
    using UnityEngine.UI;
    using WebView;
    using MoreApps;
    using System;


    /// <summary>
    /// Manages the plugin.
    /// </summary>
    public class PluginManager : MonoBehaviour
    {

        /// <summary>
        /// The current version.
        /// </summary>
        public const float version = 1.1f;

        /// <summary>
        /// The instance.
        /// </summary>
        private static PluginManager _instance;

        /// <summary>
        /// The resources.
        /// </summary>
        [HideInInspector]
        public PluginResources Resources;


        /// <summary>
        /// The analytics.
        /// </summary>
        private AnalyticsManager _analytics;

        /// <summary>
        /// The user interface.
        /// </summary>
        private UIManager _ui;

        /// <summary>
        /// The player information.
        /// </summary>
        private PlayerInfo _playerInfo;

        private WebViewManager _webView;
        
        private MoreAppsThumb _moreAppsThumb;

        public static bool IsDebugBuild { get; private set; }

        /// <summary>
        /// Uses UnityEngine.Object's bool conversion, so this is false before Awake and after the
        /// kept instance is destroyed.
        /// </summary>
        public static bool IsReady { get { return _instance; } }

        public AnalyticsManager analytics
        {
            get
            {
                return _analytics;
            }
        }

        public UIManager ui
        {
            get
            {
                return _ui;
            }
        }

        public PlayerInfo playerInfo
        {
            get
            {
                return _playerInfo;
            }
        }

        public WebViewManager webView
        {
            get
            {
                return _webView;
            }
        }

        public MoreAppsThumb moreAppsThumb
        {
            get
            {
                return _moreAppsThumb;
            }
        }

        public delegate void WebViewClosed(bool status);
        public event WebViewClosed webViewClosed;

        private LocalizationManager _localization;
        public LocalizationManager localization
        {
            get { return _localization; }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static PluginManager Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// A second PluginManager destroys its own GameObject and returns before any setup. Only
        /// the first one owns the managers and survives scene loads.
        /// </summary>
        private void Awake()
        {
            IsDebugBuild = Debug.isDebugBuild;
            // If _instance is nul then make this exemplar
            // else there can only be one!
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);

            // PluginResources must sit on the same GameObject, otherwise Resources is null.
            Resources = GetComponent<PluginResources>();

            // The manager properties return null until this has run on the kept instance.
            _localization = new LocalizationManager();
            _ui = new UIManager();
            _analytics = new AnalyticsManager();
            _webView = new WebViewManager();
            _moreAppsThumb = new MoreAppsThumb();
        }

        /// <summary>
        /// Log the specified logMessage.
        /// </summary>
        /// <param name="logMessage">Log message.</param>
        internal static void Log(string logMessage)
        {
        }

        /// <summary>
        /// StartCoroutine runs up to the first yield at once, so action runs before this method
        /// returns.
        /// </summary>
        internal void RunAsCoroutine(Action action)
        {
            StartCoroutine(ActionCoroutine(action));
        }

        private IEnumerator ActionCoroutine(Action action)
        {
            action();
            yield return null;
        }
        /// <summary>
        /// Creates and returns AssetManager for handling assetbundles
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public AssetManager GetAssetManager(string uri)
        {
            // Each call gives a new AssetManager with no bundle loaded. Bundles are not shared
            // between them.
            return new AssetManager(uri);
        }

        /// <summary>
        /// Finds a canvas in the active scene.
        /// </summary>
        /// <returns>Canvas object.</returns>
        public Canvas FetchCanvas()
        {
            // Returns the first active Canvas found, or null if there is none.
            return UnityEngine.Object.FindObjectOfType<Canvas>();
        }

        /// <summary>
        /// Clears the MoreApps close flag before raising webViewClosed, so each close raises the
        /// event once.
        /// </summary>
        private void Update()
        {
            if (_moreAppsThumb.moreAppsClose == true)
            {
                _moreAppsThumb.moreAppsClose = false;
                if (webViewClosed!=null)
                    webViewClosed(true);
            }
        }

    }
}
