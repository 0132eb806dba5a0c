using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BrivaRex.WebView
{
    public class WebViewUI : MonoBehaviour
    {
        public int stripHeight;

        private Canvas canvas;

        public GameObject webPanel;
        private GameObject buttonStrip;
        private GameObject closeButton;
        private GameObject closeButtonText;

        /// <summary>
        /// The close button sets this and Update reads it, so the panel hides and the event fires
        /// on the next frame.
        /// </summary>
        private bool webViewClose = false;

        public event WebViewClosed webViewClosed;

        public delegate void WebViewClosed(bool status);

        void Awake()
        {
            CreatePanel();
        }

        void Update()
        {
            if (webViewClose)
            {
                webPanel.SetActive(false);
                webViewClose = false;
                // Listeners are told only after the panel is already inactive.
                if(webViewClosed != null)
                    webViewClosed.Invoke(true);
            }
        }

        /*
         * Creates a panel to hold content for webview
         */
        public void CreatePanel()
        {
            // This needs a GameObject named "Canvas" with a Canvas on it; otherwise Find gives
            // null and this line throws.
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

            webPanel = new GameObject("WebPanel");
            webPanel.AddComponent<Image>().color = new Color(0, 243, 255, 255);
            webPanel.transform.parent = canvas.transform;
            RectTransform rectTransform = webPanel.GetComponent<RectTransform>();
  
  
            rectTransform.anchorMax = new Vector2(1,1);
            rectTransform.anchorMin = new Vector2(0,0);
            rectTransform.anchoredPosition = new Vector2(0,0);
            rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
            // Stretched anchors with zero offsets make the panel fill the canvas, and these
            // offsets replace the sizeDelta set above.
            rectTransform.offsetMin = new Vector2(0,0);
            rectTransform.offsetMax = new Vector2(0,0);
            // The panel stays hidden until OpenWebView.
            webPanel.SetActive(false);
        }

        /*
         * Creates a button strip to hold buttons
         */
        private void CreateButtonStrip()
        {
            buttonStrip = new GameObject("ButtonStrip");
            buttonStrip.transform.parent = webPanel.transform;
            buttonStrip.AddComponent<Image>().color = Color.black;
            RectTransform rectTransform = buttonStrip.GetComponent<RectTransform>();

            rectTransform.anchorMax = new Vector2(1,1);
            rectTransform.anchorMin = new Vector2(0,1);
            rectTransform.anchoredPosition = new Vector2(0,0);
            rectTransform.pivot = new Vector2(0.5f,1);
            rectTransform.offsetMin = new Vector2(0, -50);
            rectTransform.offsetMax = new Vector2(0,0);
            webPanel.SetActive(false);
        } 

        /*
         * Creates a close button on the button strip
         */
        private void CreateCloseButton()
        {
            closeButton = new GameObject("CloseButton");
            closeButton.transform.parent = buttonStrip.transform;
            closeButton.AddComponent<Image>().sprite = null;
            closeButton.AddComponent<Button>().onClick.AddListener(() => {CloseWebView();});
            RectTransform rectTransform = closeButton.GetComponent<RectTransform>();

            rectTransform.anchorMax = new Vector2(0,1);
            rectTransform.anchorMin = new Vector2(0,1);
            rectTransform.anchoredPosition = new Vector2(0,0);
            rectTransform.pivot = new Vector2(0,1);
        } 

        /*
         * Opens the webview
         * Sets the webview to active
         */
        public void OpenWebView()
        {
            webPanel.SetActive(true);
        }

        /*
         * Close the webview 
         */
        public void CloseWebView()
        {
            // This is only a request that Update applies, so calling it twice before then still
            // closes once.
            webViewClose = true;
        }
    }
}
