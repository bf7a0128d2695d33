// Stand-in for the Unity engine: the scene and the frame step that the engine runs, with the time,
// input and log that the scripts read.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own part: the host puts GameObjects in the scene and calls Frame once a frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        internal static IEnumerable<T> All<T>() => objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<T>();

        /// <summary>
        /// Runs one frame: Awake, Start, Update, FixedUpdate, the bodies' motion, the contacts' messages,
        /// then the frame's Destroys.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => !b.awake))
            {
                Wake(behaviour);
            }
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
            {
                if (behaviour && behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Run("Update");
            // FixedUpdate runs exactly once a frame, after Update, unlike Unity, which runs it on
            // a fixed timestep zero or more times a frame, before Update.
            Run("FixedUpdate");
            foreach (Rigidbody body in All<Rigidbody>())
            {
                body.Step(deltaTime);
            }
            Contacts();
            foreach (Object o in doomed)
            {
                o.destroyed = true;
            }
            doomed.Clear();
            objects.RemoveAll(o => !o.Alive);
            Input.EndFrame();
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awake = true;
            Send(behaviour, "Awake");
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
            {
                if (behaviour && behaviour.enabled && behaviour.started)
                {
                    Send(behaviour, message);
                }
            }
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

        static void SendToObject(Collider to, string message, object arg)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message, arg);
            }
        }

        /// <summary>
        /// Sends the messages for the pairs of spheres on different objects that began or stopped
        /// touching this frame.
        /// </summary>
        static void Contacts()
        {
            SphereCollider[] colliders = All<SphereCollider>().ToArray();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((SphereCollider a, SphereCollider b) in now.Except(touching))
            {
                // Trigger messages go out with no Rigidbody on either object, unlike Unity, which
                // needs one on at least one side.
                if (a.isTrigger || b.isTrigger)
                {
                    SendToObject(a, "OnTriggerEnter", b);
                    SendToObject(b, "OnTriggerEnter", a);
                }
                else
                {
                    SendToObject(a, "OnCollisionEnter", new Collision { transform = b.transform });
                    SendToObject(b, "OnCollisionEnter", new Collision { transform = a.transform });
                }
            }
            foreach ((SphereCollider a, SphereCollider b) in touching.Except(now))
            {
                if ((a.isTrigger || b.isTrigger) && a && b)
                {
                    SendToObject(a, "OnTriggerExit", b);
                    SendToObject(b, "OnTriggerExit", a);
                }
            }
            touching = now;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The host fills held and axes before each frame; a button is down in the frame it becomes held
    /// and up in the frame it is let go.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> heldBefore = new HashSet<string>();

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && heldBefore.Contains(buttonName);
        /// <summary>
        /// An axis that is not set gives 0 here, unlike Unity, which throws for a name not defined
        /// in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        internal static void EndFrame() => heldBefore = new HashSet<string>(held);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing, unlike Unity, which draws a solid sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
