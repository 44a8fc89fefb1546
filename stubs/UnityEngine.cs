// Stands in for the Unity engine, which is not rebuilt: only the members that the scripts and the start call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    //Marks a private field that the scene fills.
    public class SerializeField : System.Attribute
    {
    }

    //A part of an object.
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    //A script; Unity finds its Start, Update and OnMouseDown by name.
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    //An object of the loaded scene.
    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform = new Transform();
        List<Component> components = new List<Component>();

        //A new object joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        //Calls the method of that name on each script of the object, as Unity does.
        public void SendMessage(string methodName)
        {
            // A script without the named method is skipped silently in this stub, whereas Unity's
            // SendMessage logs an error when nothing receives it.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
            {
                Call(script, methodName);
            }
        }

        //Calls Start once on each script that has not started.
        internal void StartOnce()
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(script => !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        static void Call(MonoBehaviour script, string methodName)
        {
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    //A blank picture: the art is missing.
    public class Sprite
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public float speed = 1;
    }

    //The audio device is not rebuilt: it plays nothing, and each sound lasts a second.
    public class AudioSource : Component
    {
        float started = float.NegativeInfinity;

        //The seconds since the sound last started.
        public float time => Time.time - started;

        public bool isPlaying => time < 1;

        public void Play()
        {
            started = Time.time;
        }
    }

    public enum KeyCode { None, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Y, N, Space }

    //The input of this frame, fed by the start.
    public static class Input
    {
        internal static KeyCode key;
        internal static bool mouseUp;

        public static bool anyKeyDown => key != KeyCode.None;

        public static bool GetKeyDown(KeyCode keyCode) => key == keyCode;

        public static bool GetMouseButtonUp(int button) => mouseUp && button == 0;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        //A whole number from min to max, max left out.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// deltaTime is fixed at a tenth of a second in this stub, whereas Unity gives each frame its
    /// real length.
    /// </summary>
    public static class Time
    {
        //The length of each frame, in seconds.
        public static float deltaTime => 0.1f;

        //The game time at the start of this frame, in seconds.
        public static float time { get; internal set; }
    }

    //The engine's frame, which the start runs.
    public static class Engine
    {
        //Runs one frame with that input: Start on the scripts that have not started, then Update, on the active objects
        //in the order they were made; then a scene that was loaded replaces the current one.
        public static void Frame(KeyCode key = KeyCode.None, bool mouseUp = false)
        {
            Time.time += Time.deltaTime;
            Input.key = key;
            Input.mouseUp = mouseUp;
            GameObject[] objects = SceneManager.objects.ToArray();
            foreach (GameObject o in objects.Where(o => o.activeSelf))
            {
                o.StartOnce();
            }
            foreach (GameObject o in objects.Where(o => o.activeSelf))
            {
                o.SendMessage("Update");
            }
            Input.key = KeyCode.None;
            Input.mouseUp = false;
            SceneManager.EndFrame();
        }
    }
}
