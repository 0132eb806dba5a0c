using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.Parentalgate
{
    public class QuestionText : MonoBehaviour {
        /// <summary>
        /// question must be assigned before this Start runs. UIManager sets it before activating
        /// the gate.
        /// </summary>
        void Start () {
        GetComponentInParent<ParentalGate> ().SetQuestionText (GetComponent<Text>());
        }
    }
}
