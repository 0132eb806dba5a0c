using Core;
using Core.Systems;
using System.Collections;
using UnityEngine;

namespace BrivaRex.UI.RateUs
{
    public class LovingTheGame : MonoBehaviour
    {
        public InteractiveSystem interactiveSystem;
        private float time;
        private const string RATE_THE_APP = "RATE_THE_APP";

        /// <summary>
        /// Persisted across sessions. Once true, the prompt never starts again.
        /// </summary>
        private bool IsRated
        {
            get { return PlayerPrefs.GetInt(RATE_THE_APP, 0) == 1; }
            set
            {
                if (value)
                    PlayerPrefs.SetInt(RATE_THE_APP, 1);
                else
                    PlayerPrefs.SetInt(RATE_THE_APP, 0);
                PlayerPrefs.Save();
            }
        }

        void Start()
        {
            // Shown at most once per session, and only once Count reaches 5.
            if (IsRated || GameManager.Instance.isRateUsDialogPopped)
                return;
            if (GameManager.Instance.Count < 5)
                return;
            StartCoroutine(TryShowDialog());
        }

        IEnumerator TryShowDialog()
        {
            // Time.deltaTime is scaled, so the 180-second wait pauses while timeScale is 0.
            time = Time.deltaTime;
            while (time < 180f)
            {
                time += Time.deltaTime;
                yield return null;
            }
            // Waits until no touch is active, so the dialog does not appear under a finger.
            while (interactiveSystem && interactiveSystem.iInputSystem.noOFTouches > 0)
            {
                yield return null;
            }
            GameManager.Instance.isRateUsDialogPopped = true;
            PluginManager.Instance.ui.ShowRateUsWithFeedback((status) =>
            {
                // Declining resets Count to 0, so it must climb back to 5 before a later session
                // prompts again.
                if (status)
                    IsRated = true;
                else
                    GameManager.Instance.Count = 0;
            });
        }
    }
}
