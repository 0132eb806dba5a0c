using Library;
using UnityEngine;

namespace Core.Enitites {
  public class IEWall : IEntity {
    public float width = 50;
    public float height = 50;
    public float depth = 50;

    private float startZ;

    protected LerpFunction lerpFunction;
    private ContactFilter2D filter2D;
    private RaycastHit2D[] raycastHits;

    public override void Init() {
      id = (int) InteractableId.Wall;
      // Size and offset always come from these fields, replacing whatever the collider had.
      MainCollider.size = new Vector2(width, height);
      MainCollider.offset = Vector2.zero;
      lerpFunction = LerpFunction.GetGroundHitFunction();

      filter2D.SetLayerMask(LayerMask.GetMask(Layer.INTERACTABLE_8));
      // Only the first 10 hits along the ray are examined.
      raycastHits = new RaycastHit2D[10];
    }

    public override bool OnHandleInteractee(IObject interactee) {
      // Objects whose bottom is below the wall's bottom are left to other handlers.
      if (interactee.Bottom < Bottom) return false;
      return HandleGroundBelow(interactee);
    }

    protected virtual bool HandleGroundBelow(IObject interactee) {
      var hitCount = Physics2D.Raycast(interactee.Position, Vector2.down, filter2D, raycastHits);
      for (int i = 0; i < hitCount; i++) {
        var entity = iSystem.GetIEntityByInstanceId(raycastHits[i].collider.GetInstanceID());
        // Walls are skipped. A hit counts only if the interactee's release filter accepts it and
        // it is a ground surface.
        if (entity && entity.id != (int) InteractableId.Wall && interactee.onReleaseFilter.IsMatch(entity.id)) {
          var hitEntity = entity as IEGroundSurface;
          if (hitEntity && hitEntity.OnHandleInteracteeFromTop(interactee, raycastHits[i].point)) {
            Debug.Log(interactee.name + " handled by " + hitEntity.name, hitEntity);
            return true;
          }
        }
      }

      // Fallback drops the object to the wall's bottom, pushed back by depth. The wall always
      // consumes the interactee.
      interactee.DropTo(Bottom, transform.position.z - depth);
      return true;
    }

    /// <summary>
    /// Same as above, but the fallback drop uses the given bottom.
    /// </summary>
    protected virtual bool HandleGroundBelow(IObject interactee, float bottom) {
      var hitCount = Physics2D.Raycast(interactee.Position, Vector2.down, filter2D, raycastHits);
      for (int i = 0; i < hitCount; i++) {
        var entity = iSystem.GetIEntityByInstanceId(raycastHits[i].collider.GetInstanceID());
        if (entity && entity.id != (int) InteractableId.Wall && interactee.onReleaseFilter.IsMatch(entity.id)) {
          var hitEntity = entity as IEGroundSurface;
          if (hitEntity && hitEntity.OnHandleInteracteeFromTop(interactee, raycastHits[i].point)) {
            Debug.Log(interactee.name + " handled by " + hitEntity.name, hitEntity);
            return true;
          }
        }
      }

      Debug.Log("BT=" + bottom);
      interactee.DropTo(bottom, transform.position.z - depth);
      return true;
    }
  }
}
