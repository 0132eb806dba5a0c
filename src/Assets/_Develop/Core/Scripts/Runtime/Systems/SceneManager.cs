using UnityEngine;

namespace Core.Systems {
  public static class SceneManager {
    // Deactivates the current play scene and activates the target.
    public static void SetScene(InteractiveSystem scene) {
      var current = Object.FindObjectOfType<InteractiveSystem>();
      if (current) current.gameObject.SetActive(false);
      scene.gameObject.SetActive(true);
    }
  }
}
