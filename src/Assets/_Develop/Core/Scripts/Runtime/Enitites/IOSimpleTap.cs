using Core.Enitites;
using UnityEngine;

namespace Core {
  // A tap moves it to its next state: that state's object is shown and its animator plays "anim" + state.
  public class IOSimpleTap : IOSimple {
    public GameObject[] states = new GameObject[0];
    public int currentState;

    public int CurrentState {
      get => currentState;
      set => currentState = value;
    }

    public override bool OnTap(Vector2 worldPos, int pointerId) {
      currentState++;
      UpdateState();
      return true;
    }

    public void UpdateState() {
      if (states.Length > 0) {
        currentState %= states.Length;
        for (int i = 0; i < states.Length; i++)
          states[i].SetActive(i == currentState);
      }

      var animator = GetComponent<Animator>();
      if (animator) animator.Play("anim" + currentState);
    }
  }
}
