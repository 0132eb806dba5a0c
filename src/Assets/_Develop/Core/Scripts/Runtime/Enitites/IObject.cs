/*
 * Pointer handling for a draggable, tappable object. InputSystem calls OnPointerDown,
 * OnPointerDrag and OnPointerUp in that order, and each returns the object that should keep the
 * pointer. Dragging moves the object by the scaled pointer delta and sends OnHover to matching
 * entities under it. On release, a press that stayed within TAP_DISTANCE becomes a tap, then the
 * object goes to the first entity that accepts it. MoveTo and DropTo animate the position with one
 * coroutine at a time.
 */
using System.Collections;
using System.Collections.Generic;
using Library;
using Library.Extensions;
using UnityEngine;

namespace Core.Enitites {
  // The thing a child drags and taps.
  public abstract class IObject : IEntity {
    /// <summary>
    /// A press and release within 0.2 world units, with no drag beyond that distance in between,
    /// count as a tap.
    /// </summary>
    private const float TAP_DISTANCE = 0.2f;

    public bool isStatic;
    public Vector2 speedMultiplier = Vector2.one;
    [SerializeField] private Collider2D touchCollider;
    [SerializeField] private Collider2D interacteeCollider;

    /// <summary>
    /// EMPTY while no pointer holds the object; IORotatingFiller reads it so that it acts only
    /// while dragged.
    /// </summary>
    public int draggingPointerId { get; private set; } = EMPTY;
    public Vector3 StartPosition { get; internal set; }

    private Vector2 pressPoint, lastPoint;
    private bool moved;
    private Coroutine moving;
    private ContactFilter2D entityFilter;
    private readonly Collider2D[] overlaps = new Collider2D[32];

    /// <summary>
    /// When no collider is assigned, a child collider copied from MainCollider is made on first
    /// use.
    /// </summary>
    public Collider2D TouchCollider => touchCollider ? touchCollider : touchCollider = MakeCollider("TouchCollider");
    public Collider2D InteracteeCollider => interacteeCollider ? interacteeCollider : interacteeCollider = MakeCollider("InteracteeCollider");

    public Vector3 Position {
      get => transform.position;
      set => transform.position = OnPositionUpdate(value);
    }

    public Vector3 LocalPosition {
      get => transform.localPosition;
      set => transform.localPosition = value;
    }

    protected override void Awake() {
      entityFilter.SetLayerMask(LayerMask.GetMask(Layer.INTERACTABLE_8));
      // Reading both properties makes the colliders exist before base.Awake runs.
      _ = TouchCollider;
      _ = InteracteeCollider;
      base.Awake();
    }

    private Collider2D MakeCollider(string colliderName) {
      var child = new GameObject(colliderName);
      // The child is on the touchable layer, so entityFilter's scans of the interactable layer do
      // not return it.
      child.layer = LayerMask.NameToLayer(Layer.TOUCHABLE_9);
      child.transform.SetParent(transform, false);
      var collider = child.AddComponent<BoxCollider2D>();
      collider.CopyFrom(MainCollider);
      return collider;
    }

    public virtual void IUpdate() {
    }

    public virtual IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
      // Set for static objects too, which still get drag and release calls and can be tapped.
      draggingPointerId = pointerId;
      pressPoint = lastPoint = worldPoint;
      moved = false;
      if (!isStatic) {
        // Stops a running MoveTo or DropTo so that it does not fight the drag.
        if (moving != null) StopCoroutine(moving);
        OnSelected();
      }
      return this;
    }

    public virtual IObject OnPointerDrag(Vector2 worldPoint, int pointerId) {
      // Nothing here sets moved back to false, so leaving the tap radius and coming back still
      // rules out a tap.
      if (Vector2.Distance(worldPoint, pressPoint) > TAP_DISTANCE) moved = true;
      // The delta is taken from the previous point, not the press point, and scaled per axis.
      // Example: speedMultiplier (1, 0) and a pointer step from (0, 0) to (1, 1) give delta (1,
      // 0), a purely horizontal move.
      var delta = new Vector2((worldPoint.x - lastPoint.x) * speedMultiplier.x, (worldPoint.y - lastPoint.y) * speedMultiplier.y);
      lastPoint = worldPoint;
      if (isStatic) return this;

      var before = Position;
      // The setter passes through OnPositionUpdate, which may change the value, so OnMoved gets
      // the move actually made.
      Position = before + (Vector3) delta;
      OnMoved(Position - before);
      // Every filter-matching entity under the object gets OnHover on each drag call, not just
      // once.
      foreach (var entity in EntitiesUnderInteracteeCollider())
        if (onReleaseFilter.IsMatch(entity.id))
          OnHover(entity);
      return this;
    }

    /// <summary>
    /// Returning null makes InputSystem drop the object as holder.
    /// </summary>
    public virtual IObject OnPointerUp(Vector2 worldPoint, int pointerId) {
      draggingPointerId = EMPTY;
      if (!moved && Vector2.Distance(worldPoint, pressPoint) <= TAP_DISTANCE) OnTap(worldPoint, pointerId);
      if (!isStatic) OnReleased();
      return null;
    }

    // Hands the released object to what lies under it, nearest the camera first.
    public virtual void OnReleased() {
      foreach (var entity in EntitiesUnderInteracteeCollider()) {
        // The first accepting entity ends the search; otherwise an obstructing entity ends it, and
        // an entity that does neither is passed over.
        if (onReleaseFilter.IsMatch(entity.id) && entity.OnHandleInteractee(this)) return;
        if (entity.OnObstructInteractee(this)) return;
      }
    }

    private List<IEntity> EntitiesUnderInteracteeCollider() {
      var found = new List<IEntity>();
      if (!iSystem) return found;
      // Only the first 32 overlaps fit the buffer.
      var count = InteracteeCollider.OverlapCollider(entityFilter, overlaps);
      for (int i = 0; i < count; i++) {
        var entity = iSystem.GetIEntityByInstanceId(overlaps[i].GetInstanceID());
        // One entity may own several overlapping colliders, so duplicates and the object itself
        // are skipped.
        if (entity && entity != this && !found.Contains(entity)) found.Add(entity);
      }
      // Ascending z puts the entity with the smallest z first.
      found.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
      return found;
    }

    public void MoveTo(Vector3 position, LerpFunction function = null, bool isLocal = true) {
      if (moving != null) StopCoroutine(moving);
      // The default moves linearly with step 0.1, ten steps in all; a new move cancels the running
      // one.
      moving = StartCoroutine(Move(position, function ?? LerpFunction.GetLerpFunction(EasingFunction.Linear, 0.1f), isLocal));
    }

    public void DropTo(float bottom, float z) {
      // A world-space target whose bottom sits at the given height, with z replaced.
      var pos = PositionAfterSettingBottom(bottom);
      pos.z = z;
      MoveTo(pos, LerpFunction.GetGroundHitFunction(), false);
    }

    private IEnumerator Move(Vector3 end, LerpFunction function, bool isLocal) {
      // The start is taken once; local moves skip OnPositionUpdate, and world moves pass through
      // it.
      var start = isLocal ? LocalPosition : Position;
      for (float t = 0; t < 1;) {
        // t is capped at 1, so the last step lands exactly on end and ends without waiting.
        // Example: step 0.3 gives t of 0.3, 0.6, 0.9 and 1.
        t = Mathf.Min(1, t + function.step);
        var pos = new Vector3(function.function(start.x, end.x, t), function.function(start.y, end.y, t),
          function.function(start.z, end.z, t));
        if (isLocal) LocalPosition = pos;
        else Position = pos;
        if (t < 1) yield return function.wait;
      }

      // Cleared before the callbacks, so an OnFinish that calls MoveTo keeps its new coroutine
      // reference.
      moving = null;
      if (function.playGroundHitSound) PlayGroundHitSound();
      function.OnFinish?.Invoke(this);
    }

    /// <summary>
    /// These hooks return false by default, meaning nothing was handled.
    /// </summary>
    public virtual bool OnTap(Vector2 worldPos, int pointerId) {
      return false;
    }

    public virtual bool OnHover(IEntity interactor) {
      return false;
    }

    public virtual bool OnDump() {
      return false;
    }

    public virtual void PlayPickSound() {
    }

    public virtual void PlayGroundHitSound() {
    }

    protected virtual void OnSelected() {
      // Detaching from the parent lets the object move free of whatever held it.
      SetParent(null);
      PlayPickSound();
    }

    protected virtual void OnMoved(Vector2 moveVector) {
    }

    protected virtual Vector3 OnPositionUpdate(Vector3 newPosition) {
      return newPosition;
    }
  }
}
