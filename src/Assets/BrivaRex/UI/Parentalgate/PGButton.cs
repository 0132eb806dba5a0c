using UnityEngine;

namespace BrivaRex.UI.Parentalgate
{
    public class PGButton : MonoBehaviour {

        private ParentalGate parentalGate;

        void Start () {
            parentalGate = GetComponentInParent<ParentalGate> ();
        }

        /// <summary>
        /// The GameObject's name is sent as the typed digit, so each button must be named after its
        /// digit.
        /// </summary>
        public void Pressed () {
           parentalGate.ButtonPressed (name);
        }
    }
}
