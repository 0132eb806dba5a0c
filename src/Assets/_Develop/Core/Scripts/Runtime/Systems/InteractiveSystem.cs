/*
 * Entities register themselves by instance id. Those registered before Start are initialised in
 * Start, later ones at once, and each at most once. Each frame, every initialised entity gets
 * IEUpdate and objects also get IUpdate; then the input system sees the same snapshot.
 */
using System.Collections.Generic;
using Core.Enitites;
using UnityEngine;

namespace Core.Systems {
  // One play scene: holds its entities, initialises and updates them and routes the pointer to them.
  public class InteractiveSystem : MonoBehaviour {
    private readonly Dictionary<int, IEntity> entities = new Dictionary<int, IEntity>();
    private readonly HashSet<IEntity> initialised = new HashSet<IEntity>();
    private bool started;
    private AudioPlayer audioPlayer;

    public readonly Trash Trash = new Trash();
    public readonly InputSystem iInputSystem = new InputSystem();

    public AudioPlayer Audio {
      get {
        if (audioPlayer == null) {
          var source = GetComponent<AudioSource>();
          // An AudioSource is added if the object has none.
          audioPlayer = new AudioPlayer(source ? source : gameObject.AddComponent<AudioSource>());
        }
        return audioPlayer;
      }
    }

    // World width and height of the main camera's view.
    public Vector2 cameraSize {
      // orthographicSize is half the view height. Example: size 5 and aspect 16/9 give about 17.78
      // by 10.
      get {
        var cam = Camera.main;
        return new Vector2(2 * cam.orthographicSize * cam.aspect, 2 * cam.orthographicSize);
      }
    }

    public void RegisterIEntity(IEntity entity) {
      var key = entity.GetInstanceID();
      // Registering the same object twice does nothing; a different object under the same key
      // replaces the old one.
      if (entities.TryGetValue(key, out var known) && ReferenceEquals(known, entity)) return;
      entities[key] = entity;
      entity.OnRegistered();
      if (started) InitEntity(entity);
    }

    public void UnRegisterIEntity(IEntity entity) {
      var key = entity.GetInstanceID();
      // Only the object stored under the key is removed. The initialised set keeps it, so
      // registering it again does not run Init again.
      if (!entities.TryGetValue(key, out var known) || !ReferenceEquals(known, entity)) return;
      entities.Remove(key);
      entity.OnUnRegistered();
    }

    public IEntity GetIEntityByInstanceId(int instanceId) {
      return entities.TryGetValue(instanceId, out var entity) ? entity : null;
    }

    private void InitEntity(IEntity entity) {
      if (!initialised.Add(entity)) return;
      // StartPosition is taken before Init, so it records where the entity stood in the scene.
      if (entity is IObject iObject) iObject.StartPosition = iObject.Position;
      entity.Init();
    }

    private void Start() {
      started = true;
      // Iterates a copy, since Init may register more entities and change the dictionary during
      // the loop.
      foreach (var entity in new List<IEntity>(entities.Values))
        if (entity) InitEntity(entity);
    }

    private void Update() {
      // The snapshot lets updates register or remove entities without breaking the loop; destroyed
      // and uninitialised entities are skipped.
      var current = new List<IEntity>(entities.Values);
      foreach (var entity in current) {
        if (!entity || !initialised.Contains(entity)) continue;
        entity.IEUpdate();
        if (entity is IObject iObject) iObject.IUpdate();
      }

      iInputSystem.Update(current);
    }
  }
}
