/*
 * A single mouse button acts as pointer 0. A press picks the front-most touched object, and the
 * object each call returns becomes the holder that gets the next drag or release.
 */
using System.Collections.Generic;
using Core.Enitites;
using UnityEngine;

namespace Core.Systems {
  // Reads the pointer from Input and hands press, drag and release to the object that keeps it.
  public class InputSystem {
    private const int POINTER_ID = 0;
    private IObject holder;

    public int noOFTouches { get; private set; }

    public void Update(List<IEntity> entities) {
      noOFTouches = Input.GetMouseButton(0) ? 1 : 0;
      Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);

      if (Input.GetMouseButtonDown(0)) {
        var touched = FrontMostAt(point, entities);
        // No drag is sent on the press frame; a press and release in the same frame give down then
        // up, which counts as a tap.
        holder = touched ? touched.OnPointerDown(point, POINTER_ID) : null;
      } else if (Input.GetMouseButton(0) && holder) {
        holder = holder.OnPointerDrag(point, POINTER_ID);
      }

      if (Input.GetMouseButtonUp(0) && holder) holder = holder.OnPointerUp(point, POINTER_ID);
      // Clears the holder whenever the button is not down, even if no release was seen.
      if (!Input.GetMouseButton(0)) holder = null;
    }

    private static IObject FrontMostAt(Vector2 point, List<IEntity> entities) {
      IObject front = null;
      foreach (var entity in entities) {
        // Only objects whose touch collider contains the point count. The smallest z wins, and a
        // tie keeps the one earlier in the list.
        if (entity is IObject iObject && iObject && iObject.TouchCollider.OverlapPoint(point) &&
            (!front || iObject.transform.position.z < front.transform.position.z))
          front = iObject;
      }
      return front;
    }
  }
}
