using Core.Enitites;
using UnityEngine;

namespace Core.StateManagement {
  // One state of an object (e.g. a character's Stand, Sit, Sleep).
  public abstract class IState : MonoBehaviour {
    public virtual void OnInit(IObject parent, bool isPlaying) {
    }

    public virtual void OnEnter(IState prevState, bool isPlaying) {
    }

    public virtual void OnExit(IState nextState, bool isPlaying) {
    }
  }
}
