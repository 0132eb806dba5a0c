using UnityEngine;

namespace Core.Enitites {
  public class IEMugHolder : IEntity {
    public Vector3 holdPoint;

    public override void Init() {
      id = (int) InteractableId.MugHolder;
    }

    public override bool OnHandleInteractee(IObject interactee) {
      // Holds at most one object: any child with an IObject counts as occupying it, even one that
      // is not a mug.
      if (IsOccupied()) return false;

      if (interactee.id == (int) InteractableId.Mug) {
        interactee.SetParent(this);
        var pos = holdPoint;
        var restPoint = interactee.GetComponent<RestPoint>();
        // Subtracts the mug's rest offset so that point, not the mug's origin, lands on holdPoint.
        // For example, holdPoint (0,2,0) with restPoint (0,0.5,0) gives (0,1.5,0).
        if (restPoint) pos -= restPoint.restPoint;
        interactee.MoveTo(pos);
        return true;
      }

      return false;
    }

    public virtual bool IsOccupied() {
      foreach (Transform child in transform)
        if (child.GetComponent<IObject>())
          return true;
      return false;
    }

    public void EnableColliders(bool status) {
      MainCollider.enabled = status;
      foreach (Transform child in transform) {
        var mug = child.GetComponent<IOGlass>();
        if (mug) mug.TouchCollider.enabled = status;
      }
    }

    public void FillGlass() {
      foreach (Transform child in transform) {
        var glass = child.GetComponent<IOGlass>();
        if (glass) glass.FillLiquid(GetComponentInParent<ILiquidFiller>());
      }
    }

    /// <summary>
    /// Empty override, so removing a child logs nothing here, unlike the base.
    /// </summary>
    protected override void OnChildRemoved(IEntity child) {
    }
  }
}
