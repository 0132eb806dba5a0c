using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.Parentalgate
{
    /// <summary>
    /// Arithmetic gate. UIManager sets question, answer and handler before activating it.
    /// </summary>
    public class ParentalGate : MonoBehaviour
    {

        private Text answerText;
        private Text questionText;
        private String typed = "";
        public String answer;
        public String question;
        public Text message;

        internal Action<bool> handler;

        public void SetAnswerText (Text text)
        {
            answerText = text;
            UpdateText();
        }

        public void SetQuestionText (Text text)
        {
            questionText = text;
            questionText.text = question;
        }
        private void UpdateText ()
        {
            if(answerText)
                answerText.text = typed;
        }

        public void ButtonPressed (string num)
        {
            // Input stops at the answer's length, so presses during the one-second delay are
            // ignored.
            if (typed.Length >= answer.Length)
                return;
            typed += num;
            UpdateText ();
            // The check runs only at full length. For example, answer "21" is checked after two
            // digits.
            if (typed.Length >= answer.Length) {
                StartCoroutine(DelayedHandle());
            }
        }

        IEnumerator DelayedHandle()
        {
            // The pause lets the user see the completed answer before the gate closes.
            yield return new WaitForSeconds(1);
            
            bool succeededInTest = typed == answer;
            
            // handler must be set. Destroy takes effect at the end of the frame, so logging still
            // runs.
            handler(succeededInTest);
            Destroy(gameObject);
            PluginManager.Instance.analytics.LogEvent("Parental_Gate", new []{"Feedback", succeededInTest ? "Pass": "Fail"});
        }

        public void Exit()
        {
            // Cancelling reports failure to the handler.
            handler(false);
            Destroy(gameObject);
            PluginManager.Instance.analytics.LogEvent("Parental_Gate", new []{"Feedback", "Canceled"});
        }

        public void SetMessageText(string msg)
        {
            message.text = msg;
        }
    }
}
