using UnityEngine;

namespace Core.Systems {
  // Game-wide state: how many times the game has started (kept in PlayerPrefs), whether rate-us has shown.
  public class GameManager : MonoBehaviour {
    private const string COUNT = "GAME_COUNT";

    public static GameManager Instance { get; private set; }
    public bool isRateUsDialogPopped;

    public int Count {
      get => PlayerPrefs.GetInt(COUNT, 0);
      set {
        PlayerPrefs.SetInt(COUNT, value);
        PlayerPrefs.Save();
      }
    }

    private void Awake() {
      Instance = this;
      Count++;
    }
  }
}
