using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.Parentalgate
{
    public class AnswerText : MonoBehaviour {
        /// <summary>
        /// Registers this Text with the nearest parent ParentalGate. It throws if no gate is above
        /// it.
        /// </summary>
        void Start () {
            GetComponentInParent<ParentalGate> ().SetAnswerText (GetComponent<Text>());
        }
    }
}
