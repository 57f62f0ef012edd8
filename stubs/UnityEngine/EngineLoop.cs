// Stand-in for the Unity player's main loop: the host drives it frame by frame. It loads the
// host's scenes, sends Awake, OnEnable, Start and Update, runs coroutines, tweens, particle and
// spin timers and delayed destroys, and keeps the mouse state for Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> buildOrder = new List<string>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static int frameCount;
        internal static double time;

        /// <summary>Errors thrown by the game's scripts, printed as Unity's console would show them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Adds a scene to the build list with the builder that makes its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            if (!builders.ContainsKey(name)) buildOrder.Add(name);
            builders[name] = build;
        }

        /// <summary>Clears the world, the clock and the input, as a fresh start of the player.</summary>
        public static void Reset(int seed)
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Errors.Clear();
            pendingScene = null;
            activeScene = "";
            frameCount = 0;
            time = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Set(Vector3.zero, false, false);
            Input.last[0] = Input.last[1] = false;
            Application.platform = RuntimePlatform.Android;
            Application.targetFrameRate = -1;
            UnityEngine.Advertisements.Advertisement.Clear();
            Random.rng = new System.Random(seed);
        }

        /// <summary>Loads a scene at once: the first scene of a run.</summary>
        public static void Load(string name)
        {
            pendingScene = null;
            if (!builders.ContainsKey(name))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keep) DestroyNow(go);
            }
            activeScene = name;
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            Console.WriteLine("Loaded scene " + name);
            foreach (GameObject go in roots.ToArray())
            {
                if (go.activeInHierarchy) Activate(go);
            }
        }

        /// <summary>Keeps a built object out of the scene, as a prefab asset.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            roots.Remove(go);
            go.prefab = true;
            return go;
        }

        public static void SetMouse(Vector3 position, bool left, bool right) { Input.Set(position, left, right); }

        /// <summary>
        /// A trigger contact: OnTriggerEnter, then OnTriggerStay, sent to target's scripts with the
        /// other collider. There is no contact unless both colliders are on and active.
        /// </summary>
        public static bool Trigger(GameObject target, Collider other)
        {
            Collider own = target.GetComponent<Collider>();
            if (own == null || !own.enabled || !other.enabled || !target.activeInHierarchy || !other.gameObject.activeInHierarchy) return false;
            // Both messages go out in a single call here, while Unity sends OnTriggerStay only on
            // later physics steps and sends OnTriggerExit when the contact ends.
            foreach (string message in new[] { "OnTriggerEnter", "OnTriggerStay" })
            {
                foreach (Component c in target.components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, message, other);
                }
            }
            return true;
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            // The step is not capped here, while Unity limits deltaTime by Time.maximumDeltaTime,
            // so a long host step moves timers and coroutines further than one Unity frame would.
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Input.BeginFrame();
            if (pendingScene != null) Load(pendingScene);

            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.awoken && !mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                // This loop sends only Start and Update, and never FixedUpdate or LateUpdate, both
                // of which Unity sends every frame.
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update", null);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.frame == frameCount || time < c.until - 1e-4) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            // Particle timers and 2D angular drag advance once per frame by the frame's delta
            // time, while Unity steps physics at a fixed timestep.
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is ParticleSystem) ((ParticleSystem)c).Step(Time.deltaTime);
                    else if (c is Rigidbody2D) ((Rigidbody2D)c).Step(Time.deltaTime);
                }
            }
            foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
            {
                if (d.Value > time + 1e-4) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
        }

        /// <summary>The components of type T on active objects, enabled where they can be switched off.</summary>
        public static List<T> Active<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in SceneObjects())
            {
                T c = go.GetComponent<T>();
                Behaviour b = c as Behaviour;
                if (c != null && go.activeInHierarchy && (b == null || b.enabled)) list.Add(c);
            }
            return list;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Collect(go.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t) Collect(c, list);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
                }
            }
            return list;
        }

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
                if (mb.enabled && !mb.onEnabled && go.activeInHierarchy)
                {
                    mb.onEnabled = true;
                    Call(mb, "OnEnable", null);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                // No OnDisable is sent when an object is switched off, and DestroyNow sends no
                // OnDestroy, while Unity calls both of these messages.
                mb.onEnabled = false;
                StopCoroutines(mb);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == mb) c.done = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            c.frame = frameCount;
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds resumes on the next frame, while Unity
            // has WaitForEndOfFrame, WaitForFixedUpdate and a yielded nested coroutine each wait
            // in their own way.
            c.until = w != null ? time + w.seconds : 0;
        }

        /// <summary>Calls a script's method by name, public or not, as Unity's messages do.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                object a = arg;
                if (a is IConvertible && ps[0].ParameterType.IsPrimitive)
                {
                    a = Convert.ChangeType(a, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                }
                args = new object[] { a };
            }
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                }
            }
            methods[key] = m;
            return m;
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            Component comp = obj as Component;
            // A Transform passed here destroys its whole object, while Unity refuses to destroy a
            // Transform component and logs an error instead.
            if (comp != null && !(comp is Transform))
            {
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                if (comp is MonoBehaviour) StopCoroutines((MonoBehaviour)comp);
                return;
            }
            GameObject go = obj as GameObject ?? comp.gameObject;
            if (go.activeInHierarchy) Deactivate(go);
            if (go.transform.parent != null) go.transform.SetParent(null, false);
            roots.Remove(go);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        // Points a copied component's references at the copies of the objects they named.
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object value = f.GetValue(c) as Object;
                    Object copy;
                    if (value != null && map.TryGetValue(value, out copy)) f.SetValue(c, copy);
                }
            }
        }
    }
}
