// Stand-in for the Unity engine: maths, physics bodies, animation, sound, input, time, GUI and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 left => new Vector2(-1, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    /// <summary>No physics simulation: a force changes the velocity as one physics step (0.02 s) would.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetInteger(string name, int value) => parameters[name] = value;

        public int GetInteger(string name) => (int)GetFloat(name);

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out float value) ? value : 0;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, and nothing here ever clears it. In Unity the flag turns false
        /// again when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public enum KeyCode
    {
        Space,
        X
    }

    /// <summary>Answers what the keyboard's part (SetAxis, PressKey) set; a key is down for one frame only.</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Log10(float f) => MathF.Log10(f);
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error here rather than to Unity's console.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>The renderer's part: keeps the text labelled in the last frame.</summary>
    public static class GUI
    {
        public static string lastLabel { get; internal set; }

        public static void Label(Rect position, string text) => lastLabel = text;
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }

        public static void Quit() => hasQuit = true;
    }
}
