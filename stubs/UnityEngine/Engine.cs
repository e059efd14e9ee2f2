// Stand-in for the Unity engine: the world of objects, their scripts and the player loop, as far as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            // The object is marked destroyed at once, so it compares equal to null and drops out
            // of frames and Find immediately. Unity instead destroys it after the current frame's
            // update.
            obj.destroyed = true;
        }

        // As in the engine, a destroyed object (or a component of one) compares equal to null.
        static bool IsNull(Object obj) => obj is null || obj.destroyed || obj is Component c && c.gameObject.destroyed;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || IsNull(a) && IsNull(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            world.Add(this);
            transform = AddComponent<Transform>();
        }

        // Awake is called when a script is added.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here even on an inactive object. Unity waits to call Awake until the
            // object is first active.
            component.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => world.Find(o => o.name == name && o.activeSelf && !o.destroyed);

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                if (!destroyed)
                {
                    // A message that no component handles is skipped silently here, while Unity's
                    // SendMessage logs an error by default when it finds no receiver.
                    component.Call(methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Script methods are private and found by name, as the engine does.
        internal MethodInfo Method(string name) =>
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal void Call(string name, params object[] args) => Method(name)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        // Each running coroutine with the frame time at which it resumes.
        readonly Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();

        public void StartCoroutine(string methodName)
        {
            Step((IEnumerator)Method(methodName).Invoke(this, null));
        }

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines[routine] = PlayerLoop.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
            else
            {
                coroutines.Remove(routine);
            }
        }

        internal void ResumeCoroutines()
        {
            foreach (IEnumerator routine in coroutines.Where(c => c.Value <= PlayerLoop.time).Select(c => c.Key).ToList())
            {
                Step(routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The engine's frames: what the host runs for every script of every active live object.</summary>
    public static class PlayerLoop
    {
        internal static float time;

        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            Time.deltaTime = deltaTime;
            ForEachScript(s =>
            {
                if (!s.started)
                {
                    s.started = true;
                    s.Call("Start");
                }
            });
            ForEachScript(s => s.Call("Update"));
            ForEachScript(s => s.ResumeCoroutines());
            ForEachScript(s => s.Call("LateUpdate"));
            GUI.lastLabel = null;
            ForEachScript(s => s.Call("OnGUI"));
            Input.keysDown.Clear();
        }

        // A new run of the engine: every object is destroyed and nothing is open, pressed or drawn.
        public static void Reset()
        {
            GameObject.world.ForEach(Object.Destroy);
            GameObject.world.Clear();
            time = 0;
            Input.axes.Clear();
            Input.keysDown.Clear();
            SceneManagement.SceneManager.open.Clear();
            GUI.lastLabel = null;
            Application.hasQuit = false;
        }

        static void ForEachScript(Action<MonoBehaviour> call)
        {
            foreach (MonoBehaviour script in GameObject.world.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                if (script.gameObject.activeSelf && !script.gameObject.destroyed)
                {
                    call(script);
                }
            }
        }
    }
}
