using UnityEngine;

namespace BrivaRex
{
    /// <summary>
    /// Manages the UI, messages, rate US, feedback and notification dialog.
    /// </summary>
    public class PluginResources : MonoBehaviour
    {
        public TextAsset Localization;

        public UI.RateUs.RateUsDialog RateUsDialog;
        public UI.Parentalgate.ParentalGate ParentalGate;
        public UI.Feedback.Feedback Feedback;
        public UI.Feedback.RateUs RateUsStar;

        /// <summary>
        /// All four dialogs must be assigned in the Inspector. One missing throws and leaves the
        /// later ones visible.
        /// </summary>
        private void Awake()
        {
            RateUsDialog.gameObject.SetActive(false);
            ParentalGate.gameObject.SetActive(false);
            Feedback.gameObject.SetActive(false);
            RateUsStar.gameObject.SetActive(false);
        }

        public GameObject GetGameObject(string gameObjectName)
        {
            // Searches direct children, or a '/' separated path. Gives null when nothing matches.
            Transform gameObject = transform.Find(gameObjectName);
            if (!gameObject) return null;
            return gameObject.gameObject;
        }

        public T GetComponent<T>(string gameObjectName)
        {
            GameObject gameObject = GetGameObject(gameObjectName);
            // Returns default(T) when the child is missing.
            if (!gameObject) return default(T);

            return gameObject.GetComponent<T>();
        }
    }
}
