/*
 * The star dialog: SetButtonText fills its texts and stores a callback. Each button removes the
 * dialog, tells the callback whether the player chose to rate (true) or give feedback (false), and
 * logs a Rate_Us analytics event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.Feedback
{
    /// <summary>
    /// The star dialog: rate the game on the store, or give feedback.
    /// </summary>
    public class RateUs : MonoBehaviour
    {
        private Action<bool> handler;

        public void SetButtonText(string heading, string subHeading, string feedback, string ok, Action<bool> handler)
        {
            // Texts are filled in hierarchy order, so the dialog needs at least four Text
            // children.
            Text[] texts = GetComponentsInChildren<Text>();
            texts[0].text = heading;
            texts[1].text = subHeading;
            texts[2].text = feedback;
            texts[3].text = ok;
            this.handler = handler;
        }

        public void RateNow()
        {
            // The handler is called without a null check, so SetButtonText must run before either
            // button.
            Destroy(gameObject);
            handler(true);
            PluginManager.Instance.analytics.LogEvent("Rate_Us", new []{"feedback", "Rate Now"});
        }

        public void Feedback()
        {
            Destroy(gameObject);
            PluginManager.Instance.ui.ShowFeedbackDialog();
            handler(false);
            PluginManager.Instance.analytics.LogEvent("Rate_Us", new []{"feedback", "Feedback"});
        }
    }
}
