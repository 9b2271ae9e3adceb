// A plain stand-in for the Unity engine: the members the game's scripts call, and the few example/
// needs to drive them. No physics, rendering or sound: example/ runs the frames and sends messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // The active scene's objects; prefabs and destroyed objects are not in it.
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public static T Instantiate<T>(T original) where T : Object
        {
            // A component passed here throws InvalidCastException in this stub, unlike Unity,
            // which clones the component's whole GameObject.
            var source = (GameObject)(Object)original;
            var copy = new GameObject();
            copy.transform.position = source.transform.position;
            copy.activeSelf = source.activeSelf;
            foreach (var component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return (T)(Object)copy;
        }

        /// <summary>
        /// Removal is immediate in this stub, unlike Unity, which destroys the object after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => scene.Remove((GameObject)obj);

        // Each call restarts the countdown from now.
        public static void Destroy(Object obj, float t) => ((GameObject)obj).destroyAt = Time.timeAsDouble + t;

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            scene.RemoveAll(go => go.destroyAt <= Time.timeAsDouble);
            return scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();
        internal double destroyAt = double.PositiveInfinity;

        // A prefab is made with inScene false.
        public GameObject(bool inScene = true) { if (inScene) scene.Add(this); }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour { }

    // World positions only; parent keeps the children lists.
    public class Transform
    {
        public Vector3 position;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Rigidbody : Component { public Vector3 velocity; }

    // No sound device: Play only counts.
    public class AudioSource : Component
    {
        public int plays;
        public void Play() => plays++;
    }

    public class Collision { public GameObject gameObject; }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this * (1f / length) : new Vector3();
            }
        }

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator *(float f, Vector3 v) => v * f;
    }

    public static class Mathf
    {
        public const float Deg2Rad = 0.017453292f, Rad2Deg = 57.29578f;
        public static float Asin(float f) => MathF.Asin(f);
        public static float Tan(float f) => MathF.Tan(f);
        /// <summary>
        /// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which does not
        /// throw.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        /// <summary>
        /// max is never returned here, unlike Unity's float Range, which can return it.
        /// </summary>
        public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
        public static double timeAsDouble;
    }

    public enum KeyCode { Escape, Space }

    public static class Input
    {
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetButton(string name) => buttons.Contains(name);
        public static float GetAxisRaw(string name) => axes.GetValueOrDefault(name);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        // The scenes of the build and what builds each.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine($"Scene '{name}' is not in the build; nothing loaded.");
                return;
            }
            // The new scene is built at once, inside this call, unlike Unity, which finishes
            // LoadScene on the next frame.
            Object.scene.Clear();
            active = new Scene { name = name };
            build();
        }
    }
}
