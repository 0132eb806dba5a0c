using System.Collections;
using UnityEngine;

namespace Core.Enitites {
  public class IOEatable : IOSimple {
  }

  // Food that gets cooked: once prepared it re-attaches to its holder, which then serves it.
  public class IOEatableAdvanced : IOEatable {
    public bool Prepared { get; private set; }

    public void PrepareEatable(float seconds) {
      StartCoroutine(Prepare(seconds));
    }

    private IEnumerator Prepare(float seconds) {
      yield return new WaitForSeconds(seconds);
      Prepared = true;
      SetParent(Parent);
    }
  }
}
