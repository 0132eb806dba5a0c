using System;
using System.Collections;
using Core.Systems;
using Library;
using Library.Attributes;
using Library.Extensions;
using UnityEngine;

namespace Core.Enitites {
  [RequireComponent(typeof(BoxCollider2D))]
  public abstract class IEntity : MonoBehaviour {
    public readonly IFilter onReleaseFilter = new IFilter();
    [ReadOnly] [SerializeField] protected InteractiveSystem iSystem;

    [ReadOnly] public int id;
    public const int EMPTY = -999;

    private BoxCollider2D mainCollider;
    private IEntity parent;

    public abstract void Init();

    public virtual BoxCollider2D MainCollider {
      get {
        if (mainCollider == null) mainCollider = GetComponent<BoxCollider2D>();
        return mainCollider;
      }
    }

    public float Left => MainCollider.bounds.min.x;
    public float Right => MainCollider.bounds.max.x;
    public float Top => MainCollider.bounds.max.y;
    public float Bottom => MainCollider.bounds.min.y;

    public float Width => MainCollider.bounds.size.x;
    public float Height => MainCollider.bounds.size.y;

    public IEntity Parent => parent;


    protected virtual void Awake() {
      gameObject.layer = LayerMask.NameToLayer(Layer.INTERACTABLE_8);
      SetISystem();
    }

    public virtual void IEUpdate() {
    }

    public InteractiveSystem GetISystem() {
      // In edit mode Awake has not run, so the field may be unset and the hierarchy is searched
      // instead. In play mode the cached field is returned, even when it is null.
      return (!iSystem && !Application.isPlaying) ? transform.GetComponentInParentRecursivly<InteractiveSystem>() : iSystem;
    }

    public void SetISystem() {
      SetISystem(GetComponentInParent<InteractiveSystem>());
    }

    public void SetISystem(InteractiveSystem iSys) {
      // Returning on the same system avoids registering twice. Unregistering first moves the
      // entity cleanly from one system to another.
      if (iSystem == iSys) return;
      if (iSystem) iSystem.UnRegisterIEntity(this);
      iSystem = iSys;
      if (iSystem) iSystem.RegisterIEntity(this);
    }

    /// <summary>
    /// Registration follows the enabled state, so disabled entities are not in the system.
    /// </summary>
    private void OnEnable() {
      if (iSystem) iSystem.RegisterIEntity(this);
    }

    private void OnDisable() {
      if (iSystem) iSystem.UnRegisterIEntity(this);
    }

    /// <summary>
    /// This hides Object.GetInstanceID rather than overriding it. It returns the collider's id so
    /// that raycast hits, which only know colliders, map back to the entity through
    /// GetIEntityByInstanceId.
    /// </summary>
    public int GetInstanceID() {
      return MainCollider.GetInstanceID();
    }

    public virtual void OnRegistered() {
    }

    public virtual void OnUnRegistered() {
    }

    public virtual bool OnHandleInteractee(IObject interactee) {
      return false;
    }

    public virtual bool OnObstructInteractee(IObject interactee) {
      return false;
    }

    /// <summary>
    /// With a null parent the entity goes under the system's transform, which requires an
    /// InteractiveSystem ancestor.
    /// </summary>
    public virtual void SetParent(IEntity parent, Transform parentTransform = null) {
      if (parent) {
        transform.SetParent(parentTransform ? parentTransform : parent.transform);
      } else {
        if (iSystem == null)
          SetISystem();
        transform.SetParent(iSystem.transform);
      }

      // The transform moves first, then the old parent is told, then the new one.
      if (this.parent) this.parent.OnChildRemoved(this);
      this.parent = parent;
      if (this.parent) this.parent.OnChildAttached(this);
    }

    /// <summary>
    /// Strict comparisons mean boxes that only touch edges do not overlap.
    /// </summary>
    public bool IsOverlapAABB(IEntity iEntity) {
      return iEntity.Left < Right &&
             iEntity.Right > Left &&
             iEntity.Top > Bottom &&
             iEntity.Bottom < Top;
    }

    public bool IsOverlapPoint(Vector2 worldPoint) {
      return MainCollider && MainCollider.OverlapPoint(worldPoint);
    }

    public virtual Vector3 PositionAfterSettingBottom(float bottomInWorld) {
      var pos = transform.position;
      // The collider centre sits offset.y above the pivot. For example, bottom 1, Height 2 and
      // offset.y 0.5 give y = 1.5, so the centre is at 2 and the bottom at 1.
      pos.y = bottomInWorld + Height / 2 - MainCollider.offset.y;
      return pos;
    }

    public Vector3 PositionAfterSettingTop(float topInWorld) {
      var pos = transform.position;
      pos.y = topInWorld - Height / 2 - MainCollider.offset.y;
      return pos;
    }

    public Vector3 PositionAfterSettingLeft(float leftInWorld) {
      var pos = transform.position;
      pos.x = leftInWorld + Width / 2 - MainCollider.offset.x;
      return pos;
    }

    public Vector3 PositionAfterSettingRight(float rightInWorld) {
      var pos = transform.position;
      pos.x = rightInWorld - Width / 2 - MainCollider.offset.x;
      return pos;
    }

    protected virtual void OnChildAttached(IEntity child) {
      Debug.Log("OnChildAttached(" + child.name + ")", gameObject);
    }

    protected virtual void OnChildRemoved(IEntity child) {
      Debug.Log("OnChildRemoved(" + child.name + ")", gameObject);
    }

    protected Coroutine LateExec(Action action, YieldInstruction waitCondition = null) {
      return StartCoroutine(LateExecCoroutine(action, waitCondition));
    }

    private IEnumerator LateExecCoroutine(Action action, YieldInstruction waitCondition) {
      // A null waitCondition delays the action by one frame.
      yield return waitCondition;
      action();
    }
  }
}
