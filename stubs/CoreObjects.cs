// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// hierarchy activation, messages by reflection, Instantiate and Destroy, as Unity behaves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => instanceId;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Instantiate(original, parent, false, position, rotation);
            return clone;
        }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        static T Instantiate<T>(T original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Clone(original, parent, worldSpace, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        /// <summary>
        /// Empty in this stub, so nothing marks the object, whereas Unity keeps it alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            Attach(new Transform());
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Host.ActivationChanged(this, was);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (type == typeof(RectTransform))
            {
                var rect = transform as RectTransform;
                return rect ?? transform.ReplaceWith(new RectTransform());
            }
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy && component is Behaviour b) Host.Wake(b);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }

        /// <summary>
        /// Compares the whole name only, whereas Unity's Find also accepts a slash-separated path
        /// of parent and child names; here such a path matches only an object whose own name
        /// contains the slash.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(transform, includeInactive, result);
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            result.AddRange(t.gameObject.components.OfType<T>());
            foreach (var child in t.children.ToArray()) Collect(child, includeInactive, result);
        }
        public T GetComponentInParent<T>()
        {
            // Walks the parents without checking activeInHierarchy, so components on inactive
            // objects are found too, whereas Unity's GetComponentInParent skips inactive
            // GameObjects unless it is asked to include them.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null && !(c is Object o && !o)) return c;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, enableCalled;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy) { if (value) Host.Wake(this); else Host.Sleep(this); }
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject && gameObject.activeInHierarchy;

        // Called once a frame for every active and enabled Behaviour: engine components advance here.
        protected internal virtual void OnEngineUpdate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutine(routine);
        public static void print(object message) => Debug.Log(message);
    }

    // Instantiate: clones the hierarchy, copies serialized fields and points internal references at the clones.
    static class Cloner
    {
        public static T Clone<T>(T original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original is GameObject || original is Component)
            {
                var sourceRoot = original is GameObject g ? g : ((Component)(Object)original).gameObject;
                var map = new Dictionary<Object, Object>();
                var root = CloneObject(sourceRoot, map);
                root.name = sourceRoot.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                var rt = root.transform;
                if (position.HasValue)
                {
                    rt.Attach(parent);
                    rt.position = position.Value;
                    rt.rotation = rotation.Value;
                }
                else
                {
                    var src = sourceRoot.transform;
                    rt.Attach(parent);
                    if (worldSpace || parent == null) { rt.position = src.position; rt.rotation = src.rotation; }
                }
                if (root.activeInHierarchy) Host.Activate(root);
                return (T)map[original];
            }
            var copy = (T)Activator.CreateInstance(original.GetType(), true);
            CopyAll(original, copy, original.GetType(), typeof(Object), new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { layer = source.layer, active = source.activeSelf };
            map[source] = clone;
            if (source.transform is RectTransform) clone.transform.ReplaceWith(new RectTransform());
            map[source.transform] = clone.transform;
            foreach (var c in source.components.Skip(1))
                map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children)
                CloneObject(child.gameObject, map).transform.Attach(clone.transform);
            return clone;
        }

        static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
        {
            if (source is Transform st)
            {
                var ct = (Transform)clone;
                ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
                if (st is RectTransform sr) CopyAll(sr, clone, typeof(RectTransform), typeof(Transform), map);
                return;
            }
            if (source is Behaviour sb) ((Behaviour)clone).enabled = sb.enabled;
            CopyAll(source, clone, source.GetType(), typeof(MonoBehaviour), map);
        }

        static void CopyAll(object source, object clone, Type type, Type stop, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != stop && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engineType && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))))
                        continue;
                    if (!engineType && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(clone, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                // Other values, including instances of nested serializable classes, are assigned
                // as they are, so the original and the clone share them, whereas Unity's
                // Instantiate gives the clone its own copies.
                default: return value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    /// <summary>
    /// The limits are dropped here, whereas Unity's RangeAttribute keeps them in its min and max
    /// fields.
    /// </summary>
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type type) { m_Type0 = type; }
    }
}
