// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Unity's life cycle run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: "destroyed" objects compare equal to null and test false.
    /// Objects are cloned by reflection, with references inside the hierarchy remapped to the
    /// copies. Activation, parenting, enabling and destruction report to Host whenever an object's
    /// live state changes.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, true); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        static T Instantiate<T>(T original, Transform parent, bool worldSpace) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Cloner.Clone(source);
            if (parent != null) clone.transform.SetParent(parent, false);
            else if (worldSpace) { clone.transform.localPosition = source.transform.position; clone.transform.localRotation = source.transform.rotation; }
            Host.Activated(clone);
            if (original is GameObject) return (T)(Object)clone;
            return (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>
        /// With no delay, destruction happens at once here, unlike Unity, which destroys the object
        /// only after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0f) { Host.DestroyLater(obj, t); return; }
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) { c.gameObject.components.Remove(c); Host.Deactivated(c); c.destroyed = true; }
            else obj.destroyed = true;
        }

        // Copies a hierarchy as Unity does: components get the serialized fields of the original
        // (public or [SerializeField]), and references inside the hierarchy point at the copies.
        static class Cloner
        {
            public static GameObject Clone(GameObject source)
            {
                var map = new Dictionary<Object, Object>();
                GameObject clone = Copy(source, map);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                return clone;
            }

            static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
            {
                GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
                go.tag = source.tag;
                go.activeSelf = source.activeSelf;
                map[source] = go;
                map[source.transform] = go.transform;
                go.transform.localPosition = source.transform.localPosition;
                go.transform.localRotation = source.transform.localRotation;
                go.transform.localScale = source.transform.localScale;
                foreach (Component c in source.components)
                {
                    if (c is Transform) continue;
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
                foreach (Transform child in source.transform.children.ToList())
                    Copy(child.gameObject, map).transform.SetParent(go.transform, false);
                return go;
            }

            static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
            {
                for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                        if (f.IsInitOnly || (!serialized && t.Assembly != typeof(Object).Assembly)) continue;
                        if (t == typeof(Behaviour) && f.Name != nameof(Behaviour.enabledFlag)) continue;
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }

            static object Remap(object value, Dictionary<Object, Object> map)
            {
                if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
                if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                }
                if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map));
                    return copy;
                }
                return value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isPrefab = Host.makingPrefab;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.Register(this);
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t) transform = t;
            components.Add(c);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsLive { get { return !destroyed && !transform.root.gameObject.isPrefab && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = IsLive;
            activeSelf = value;
            if (IsLive && !was) Host.Activated(this);
            else if (was && !IsLive) Host.Deactivated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (IsLive && c is MonoBehaviour mb) Host.Wake(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in transform.Walk().Select(t => t.gameObject))
                if (go.activeInHierarchy && go.GetComponent(typeof(T)) is Component c) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.Walk().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// A tag no live object carries gives null here; Unity also gives null for a defined tag
        /// with no match, but throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Objects().FirstOrDefault(go => go.IsLive && go.tag == tag);
        }

        /// <summary>
        /// A message no behaviour handles is silently dropped here, unlike Unity, whose default
        /// options log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Host.Method(mb.GetType(), methodName);
                if (m != null) m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (IsLive) Host.Deactivated(this);
            foreach (Transform t in transform.Walk().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
            }
            transform.SetParent(null, false);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && gameObject.IsLive)
                {
                    if (value) Host.Wake(mb); else Host.Call(mb, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Host.StopCoroutines(this); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal IEnumerable<Transform> Walk()
        {
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.Walk()) yield return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            bool was = gameObject.IsLive;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = world; rotation = worldRotation; }
            if (gameObject.IsLive && !was) Host.Activated(gameObject);
            else if (was && !gameObject.IsLive) Host.Deactivated(gameObject);
        }

        /// <summary>
        /// A root transform always reports index 0, and SetSiblingIndex leaves roots alone, unlike
        /// Unity, which orders root objects within the scene.
        /// </summary>
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Max(0, Math.Min(index, parentTransform.children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Vector3 TransformPoint(Vector3 local) { return position + rotation * Vector3.Scale(lossyScale, local); }
        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (world - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }
    }

    public class RectTransform : Transform { }
}
