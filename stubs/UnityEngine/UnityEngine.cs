// Stand-in for the Unity engine, not the engine, which can't be had here: only the members that the
// game's scripts call, doing their work in plain C#. The host part (scenes, frames, keys) is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Scripts on the copy are new instances with default fields and children are not
            // copied, unlike Unity, which copies serialized field values and the whole hierarchy.
            // The rotation argument is ignored.
            var copy = new GameObject(original.name + "(Clone)", original.parts.Select(part =>
                part is MonoBehaviour ? (Component)Activator.CreateInstance(part.GetType()) : (Component)part.MemberwiseClone()).ToArray());
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Removes the object at once, unlike Unity, which destroys it after the current frame's
        /// Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponents<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        internal List<Component> parts;

        /// <summary>Makes the object with its parts and joins it to the loaded scene.</summary>
        public GameObject(string name, params Component[] parts)
        {
            this.name = name;
            // The Transform is kept apart from the parts, so GetComponents<Transform>() finds
            // none, unlike Unity.
            transform = new Transform { gameObject = this };
            this.parts = parts.ToList();
            foreach (var part in parts)
            {
                part.gameObject = this;
            }
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public T[] GetComponents<T>() => parts.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponents<T>()
            .Concat(Engine.objects.Where(o => o.transform.parent == transform).Select(o => o.GetComponentInChildren<T>()).Where(c => c != null))
            .FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            foreach (var script in GetComponents<MonoBehaviour>())
            {
                Engine.Call(script, methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        public void Translate(Vector3 translation) => Translate(translation.x, translation.y, translation.z);

        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);

        public Transform FindChild(string name) => Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y)
    {
        public static Vector2 up => new(0, 1);
        public static Vector2 down => new(0, -1);
        public static Vector2 left => new(-1, 0);
        public static Vector2 right => new(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
        public static Vector2 operator /(Vector2 v, float f) => new(v.x / f, v.y / f);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color blue => new(0, 0, 1);
        public static Color black => new(0, 0, 0);
        public static Color cyan => new(0, 1, 1);
        public static Color yellow => new(1, 1, 0);
        public static Color magenta => new(1, 0, 1);
        public static Color green => new(0, 1, 0);
        public static Color red => new(1, 0, 0);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public record struct Bounds(Vector3 center, Vector3 size);

    public class Renderer : Component
    {
        /// <summary>The size that the scene gives the object.</summary>
        public Vector3 size;
        public Bounds bounds => new(transform.position, size);
    }

    public class Camera : Component
    {
        public Color backgroundColor;
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class Collider2D : Component
    {
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 every frame, unlike Unity, which gives the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        static readonly System.Random generator = new();
        public static float value => (float)generator.NextDouble();
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape, S, W, A, D }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen) => (Screen.width, Screen.height, fullScreen) = (width, height, fullscreen);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new();
    }

    public class Text : Component
    {
        public string text;
        public Color color = Color.black;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
