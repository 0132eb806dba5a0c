/*
 * A ground accepts a released object only if the object's bottom is not below its own, then drops
 * the object onto its top at the object's own x.
 */
using UnityEngine;

namespace Core.Enitites {
  // A surface things are put on from above (found by IEWall's raycast).
  public abstract class IEGroundSurface : IEntity {
    public virtual bool OnHandleInteracteeFromTop(IObject interactee, Vector2 point) {
      // A z just below the surface's puts the object ahead of the surface in IObject's ascending-z
      // order.
      interactee.DropTo(point.y, transform.position.z - 0.01f);
      return true;
    }
  }

  public class IEGround : IEGroundSurface {
    public override void Init() {
      id = ID.IO_TABLE_28;
    }

    public override bool OnHandleInteractee(IObject interactee) {
      if (interactee.Bottom < Bottom) return false;
      return OnHandleInteracteeFromTop(interactee, new Vector2(interactee.Position.x, Top));
    }
  }
}
