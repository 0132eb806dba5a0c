using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace BrivaRex.UI.Feedback
{
    public class Feedback : MonoBehaviour
    {
        [SerializeField] private InputField feedback;
        [SerializeField] private Button send;
        private const string FEEDBACK_URL = "http://feedback.example/unity/pp_feedback.php";
        private const string SUPPORT_MAIL = "support@mail.example";

        public void Send()
        {
            // Empty feedback text does nothing. The constant checks only matter if the URL or mail
            // is ever blanked.
            if (string.IsNullOrEmpty(feedback.text) || string.IsNullOrEmpty(FEEDBACK_URL) ||
                string.IsNullOrEmpty(SUPPORT_MAIL))
            {
                return;
            }
            // Disabled so the form cannot be sent twice while a request is in flight. It is
            // re-enabled only on error.
            send.enabled = false;

            string message = feedback.text;
            // The diagnostics follow three blank lines, keeping the user's text clearly apart from
            // the device details.
            message +=
                "\n\n\nApp Name - " + Application.productName +
                "\nDevice Model - " + SystemInfo.deviceModel +
                "\nDevice Type - " + SystemInfo.deviceType +
                "\nOperating System - " + SystemInfo.operatingSystem +
                "\nSystem Memory Size - " + SystemInfo.systemMemorySize + " MB" +
                "\nProcessor Type - " + SystemInfo.processorType +
                "\nGraphics Device Name - " + SystemInfo.graphicsDeviceName +
                "\nGraphics Memory Size - " + SystemInfo.graphicsMemorySize + " MB";

            WWWForm form = new WWWForm();
            form.AddField("message", message);
            form.AddField("mail", SUPPORT_MAIL);
            WWW www = new WWW(FEEDBACK_URL, form);
            StartCoroutine(Request(www));
        }

        /// <summary>
        /// On success the dialog closes. On error the button comes back and the typed text is kept,
        /// so the user can retry.
        /// </summary>
        IEnumerator Request(WWW www)
        {
            yield return www;
            if (www.error != null)
            {
                send.enabled = true;
                yield break;
            }
            Destroy(gameObject);
        }

        /// <summary>
        /// Destroying the object stops any running Request coroutine, so a pending result is
        /// ignored.
        /// </summary>
        public void Close()
        {
            Destroy(gameObject);
        }
    }
}
