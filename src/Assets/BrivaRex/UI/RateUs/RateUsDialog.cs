using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


namespace BrivaRex.UI.RateUs
{
    public class RateUsDialog : MonoBehaviour
    {

        public Action<bool> handler;
        public Transform rateUsDialog;

        void Start()
        {
            StartCoroutine(EntryAnimation());
        }

        /// <summary>
        /// Scales from 0.5 to 1 with an elastic overshoot. Progress advances 0.02 per frame, about
        /// 50 frames. Clamp01 makes progress land exactly on 1, which the equality check needs to
        /// end the loop.
        /// </summary>
        IEnumerator EntryAnimation()
        {
            float startScale = 0.5f;
            float endScale = 1f;
            float progress = 0;
            while (true)
            {
                Vector3 scale = Vector3.one * EaseOutElastic(startScale, endScale, progress);
                rateUsDialog.localScale = scale;
                if (progress == 1)
                    break;
                progress = Mathf.Clamp01(progress + 0.02f);
                yield return null;
            }
        }

        public void Later()
        {
            // Destroy is deferred to the end of the frame, so the handler and logging below still
            // run.
            Destroy(gameObject);
            handler(false);
            PluginManager.Instance.analytics.LogEvent("Rate_Us", new []{"feedback", "Later"});
        }

        public void RateNow()
        {
            Destroy(gameObject);
            handler(true);
            PluginManager.Instance.analytics.LogEvent("Rate_Us", new []{"feedback", "Rate Now"});
        }

        /// <summary>
        /// Elastic ease-out. value 0 returns start and 1 returns end exactly. With amplitude 0 the
        /// amplitude becomes the range and p = 0.3 * 0.25 = 0.075. For 0.5 to 1 the range is 0.5.
        /// </summary>
        public static float EaseOutElastic(float start, float end, float value)
        {
            end -= start;
            float period = 1;
            float s = period * 0.3f;
            float p;
            float amplitude = 0.0f;

            if (value == 0)
                return start;
            else if ((value = value / period) == 1)
                return start + end;

            if (amplitude == 0 || amplitude < Mathf.Abs(end))
            {
                amplitude = end;
                p = s * 0.25f;
            }
            else
                p = s / (2 * Mathf.PI) * Mathf.Asin(end / amplitude);

            return (amplitude * Mathf.Pow(2, -10 * value) * Mathf.Sin((value * period - p) * (2 * Mathf.PI) / s) + end
                    + start);
        }

        /// <summary>
        /// Depends on child Text order: the first is the OK label, the second Later. Fewer than two
        /// Text children throws.
        /// </summary>
        public void SetButtonText(string ok, string later)
        {
            Text[] texts = GetComponentsInChildren<Text>();
            texts[0].text = ok;
            texts[1].text = later;
        }
    }
}
