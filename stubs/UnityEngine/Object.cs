// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a scene of objects with components, run by EngineLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // The cast to GameObject throws when original is a component; Unity instead clones
            // that component's whole object and returns the matching component of the copy.
            GameObject copy = ((GameObject)(Object)original).Clone(parent, null, null);
            return copy as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Clone(null, position, rotation);
            return copy as T;
        }

        public static void Destroy(Object obj) { EngineLoop.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { EngineLoop.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool prefab;
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform p = transform.parent;
                return p != null ? p.gameObject.activeInHierarchy : !prefab;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineLoop.Activate(this);
            else if (was && !now) EngineLoop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) EngineLoop.Activate(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && EngineLoop.Call(mb, methodName, value)) received = true;
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++)
                {
                    Transform next = null;
                    foreach (Transform child in t)
                    {
                        if (child.name == path[i] && child.gameObject.activeInHierarchy) { next = child; break; }
                    }
                    t = next;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                // A tag that is not defined gives null in this stub, unlike Unity, which throws.
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        // Copies this object, its children and their components; references inside the copied
        // tree point at the copies, as Unity's Instantiate does.
        internal GameObject Clone(Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(map);
            foreach (Object o in map.Values)
            {
                Component c = o as Component;
                if (c != null) EngineLoop.Remap(c, map);
            }
            copy.name = name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) EngineLoop.Activate(copy);
            return copy;
        }

        GameObject CopyTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform)
            {
                GameObject cc = child.gameObject.CopyTree(map);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.tag == t; }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && value && gameObject.activeInHierarchy) EngineLoop.Activate(gameObject);
                else if (mb != null && !value) mb.onEnabled = false;
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

        internal override Component Copy()
        {
            MonoBehaviour mb = (MonoBehaviour)base.Copy();
            mb.awoken = mb.onEnabled = mb.started = false;
            return mb;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }

        public Transform()
        {
            localRotation = Quaternion.identity;
            localScale = Vector3.one;
        }

        public Transform parent { get { return parentT; } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            else EngineLoop.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this);
            else EngineLoop.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        internal Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition) + parentT.position; }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 l = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                Vector3 s = parentT.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal override Component Copy() { return new Transform(); }
    }
}
