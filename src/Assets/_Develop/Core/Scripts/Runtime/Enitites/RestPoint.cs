using UnityEngine;

namespace Core.Enitites {
  // Where an object rests on its holder, relative to its own origin.
  public class RestPoint : MonoBehaviour {
    /// <summary>
    /// A holder subtracts this, so this point, not the origin, lands on the holder's rest point.
    /// </summary>
    public Vector3 restPoint;
    public float rotationInDegrees;
  }
}
