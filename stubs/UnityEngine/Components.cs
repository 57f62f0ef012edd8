// Stand-in for Unity's built-in components (Camera, Collider, Rigidbody, Rigidbody2D, Animator,
// ParticleSystem, AudioSource, renderers) and assets (AudioClip, Sprite): they hold their values
// and do the plain work the scripts rely on, without physics, rendering or sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The size is fixed at 5 in this stub, while Unity's Camera has a settable
        /// orthographicSize and can also use a perspective projection.
        /// </summary>
        const float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Orthographic, looking along +z: screen pixels map around the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        // The collider is a box at the transform, as large as its scale.
        public Vector3 ClosestPointOnBounds(Vector3 p)
        {
            Vector3 c = transform.position;
            Vector3 h = transform.lossyScale / 2;
            return new Vector3(Clamp(p.x, c.x, h.x), Clamp(p.y, c.y, h.y), Clamp(p.z, c.z, h.z));
        }

        static float Clamp(float v, float c, float h)
        {
            h = System.Math.Abs(h);
            return v < c - h ? c - h : (v > c + h ? c + h : v);
        }
    }

    public class Rigidbody : Component
    {
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;
        public float angularDrag;
        public float inertia = 1;

        /// <summary>
        /// The mode argument is ignored and the change takes effect at once, not at the next
        /// physics step as in Unity.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque / inertia * 57.29578f;
        }

        internal void Step(float dt)
        {
            angularVelocity *= 1 / (1 + dt * angularDrag);
        }
    }

    public struct AnimatorStateInfo
    {
        string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + state); } }
        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    // No clips: a cross-fade makes the state current at once; events come from the host.
    public class Animator : Behaviour
    {
        public float speed = 1;
        internal string state = "";

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { state = stateName; }

        /// <summary>
        /// The layerIndex argument is ignored: this stub keeps one state for the whole animator,
        /// while Unity keeps a state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name) h = (h ^ ch) * 16777619;
                return h;
            }
        }
    }

    public class ParticleSystem : Component
    {
        // Plays for 5 s, not looping: the placeholders set no other duration.
        const float duration = 5;
        Color startColor = Color.white;
        float rate = 10;
        bool playing;
        float elapsed;

        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }

        public void Play()
        {
            if (playing) return;
            playing = true;
            elapsed = 0;
        }

        public void Stop() { playing = false; }

        internal void Step(float dt)
        {
            if (!playing) return;
            elapsed += dt;
            if (elapsed >= duration) playing = false;
        }

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public Color startColor { get { return ps.startColor; } set { ps.startColor = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public float rateOverTime { get { return ps.rate; } set { ps.rate = value; } }
            public float rateOverTimeMultiplier { get { return ps.rate; } set { ps.rate = value; } }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    // Silent: it only keeps its clip.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public Color endColor;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }
}
