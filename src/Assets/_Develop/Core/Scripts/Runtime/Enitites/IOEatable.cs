using System.Collections;
using UnityEngine;

namespace Core.Enitites {
  // Food: goes into ovens, onto plates and into a character's mouth (104).
  public class IOEatable : IOSimple {
    public override void Init() {
      base.Init();
      onReleaseFilter.AddInteractors(ID.OVEN_35, ID.PLATE_36, 104);
    }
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
