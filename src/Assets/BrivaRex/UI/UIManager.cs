using BrivaRex.UI.Feedback;
using BrivaRex.UI.Parentalgate;
using BrivaRex.UI.RateUs;
using UnityEngine;

namespace BrivaRex.UI
{
    public class UIManager
    {
        private AndroidUI ui = new AndroidUI();

        /// <summary>
        /// The plugin receives one flat array: title, message, then buttons. For example, two
        /// buttons give four strings.
        /// </summary>
        public void showDialog(string title, string message, string[] buttons, System.Action<string> handler = null)
        {
            // With an empty array the method logs and returns, and the handler is never called. A
            // null array throws.
            if (buttons.Length == 0)
            {
                Debug.LogError("Alert requires at least 1 button");
                return;
            }

            string[] strings = new string[buttons.Length + 2];

            strings[0] = title;
            strings[1] = message;

            System.Array.Copy(buttons, 0, strings, 2, buttons.Length);
            ui.showDialog(strings, handler);
        }

        /// <summary>
        /// The handler receives true from Rate Now and false from Later.
        /// </summary>
        public void ShowRateUsDialog(System.Action<bool> handler, bool requestNative = false)
        {
            RateUsDialog obj = Object.Instantiate(PluginManager.Instance.Resources.RateUsDialog);
            obj.gameObject.SetActive(true);

            string ok = PluginManager.Instance.localization.GetText("ok", "Ok");
            string later = PluginManager.Instance.localization.GetText("later", "Later");

            obj.SetButtonText(ok, later);
            obj.handler = handler;
        }

        public void ShowRateUsWithFeedback(System.Action<bool> handler)
        {
            Feedback.RateUs obj = GameObject.Instantiate(PluginManager.Instance.Resources.RateUsStar);
            obj.gameObject.SetActive(true);

            string ok = PluginManager.Instance.localization.GetText("ok", "OK");
            string feedback = PluginManager.Instance.localization.GetText("feedback", "FEEDBACK");
            // The heading reads "Enjoying " + product name + "?" when no localized text exists.
            string heading = PluginManager.Instance.localization.GetText("enjoy", "Enjoying") + " " + Application.productName + "?";
            string subHeading = PluginManager.Instance.localization.GetText("tap_text", "Tap a star to rate it on the store.");

            obj.SetButtonText(heading, subHeading, feedback, ok, handler);
        }

        /// <summary>
        /// The answer is the product as a decimal string. For example, 3 and 7 give question "3 x
        /// 7" and answer "21". The fields are set before SetActive so QuestionText.Start sees the
        /// question.
        /// </summary>
        public void showParentalDialog(int num1, int num2, System.Action<bool> handler)
        {
            ParentalGate obj = Object.Instantiate(PluginManager.Instance.Resources.ParentalGate);
            obj.question = num1 + " x " + num2;
            obj.answer = (num1 * num2).ToString();
            obj.handler = handler;
            obj.gameObject.SetActive(true);
        }

        public void showConsentDialog(string serviceUrl, string privacyUrl, System.Action<string> handler = null)
        {
            // Both URLs are required. If either is missing, the method logs and the handler is
            // never called.
            if (string.IsNullOrEmpty(serviceUrl))
            {
                Debug.LogError("Consent alert requires a service url string!");
                return;
            }

            if (string.IsNullOrEmpty(privacyUrl))
            {
                Debug.LogError("Consent alert requires a privacy url string!");
                return;
            }

            ui.showConsentDialog(serviceUrl, privacyUrl, handler);
        }

        public void showConsentUpdateDialog(string url, string status, System.Action<string> handler = null)
        {
            // Both url and status are required. Otherwise the method logs and the handler is never
            // called.
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("Consent alert requires a url string!");
                return;
            }

            if (string.IsNullOrEmpty(status))
            {
                Debug.LogError("Consent alert requires a status string!");
                return;
            }
            ui.showConsentUpdateDialog(url, status, handler);
        }

        public void SendEmail(string body, string subject, string sendTo)
        {
            ui.sendEmail(body, subject, sendTo);
        }

        public void ShowFeedbackDialog()
        {
            // Feedback is sent only over HTTP, so without network no dialog opens and nothing is
            // reported.
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;
            Feedback.Feedback obj = Object.Instantiate(PluginManager.Instance.Resources.Feedback);
            obj.gameObject.SetActive(true);
        }
    }
}
