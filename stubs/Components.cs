// Stand-in for the rest of UnityEngine that the scripts call: time, input, scenes, the built-in
// components (audio, animator, physics, camera, renderers) and the yield instructions. No sound is
// heard and nothing is drawn: each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using Host;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.Step;
        public static float time => (float)Engine.time;
        public static float realtimeSinceStartup => (float)Engine.realtime;
        public static float timeSinceLevelLoad => (float)Engine.sceneTime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    /// <summary>
    /// Only these seven keys exist, numbered 0 to 6, whereas Unity's KeyCode has many more, with
    /// other values such as 273 for UpArrow.
    /// </summary>
    public enum KeyCode { None, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.IsHeld(key);
        public static bool GetKeyDown(KeyCode key) => Engine.IsDown(key);

        /// <summary>
        /// An unknown key name reads as KeyCode.None and so gives false here, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKey(string name) => GetKey(name switch
        {
            "up" => KeyCode.UpArrow,
            "down" => KeyCode.DownArrow,
            "left" => KeyCode.LeftArrow,
            "right" => KeyCode.RightArrow,
            "space" => KeyCode.Space,
            "escape" => KeyCode.Escape,
            _ => KeyCode.None
        });
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>Set by Quit: the host reads it.</summary>
        public static bool quitAsked;
        /// <summary>
        /// Settable and defaulting to a persistent folder under the working directory, unlike
        /// Unity's read-only path chosen per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static void Quit() => quitAsked = true;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which writes PlayerPrefs to
        /// disk.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out var v) ? (int)v : fallback;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string fallback = "") => values.TryGetValue(key, out var v) ? (string)v : fallback;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>A sprite named after the file when Resources/name.png ships with the game, else null.</summary>
        public static T Load<T>(string path) where T : Object =>
            typeof(T) == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
                ? (T)(Object)new Sprite { name = path } : null;
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader = Shader.Find("Diffuse");
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since no clip ever plays out, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Play(ulong delay) => isPlaying = true;
        public void PlayDelayed(float delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state that Play asked for last: there are no clips.</summary>
        public string state;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        /// <summary>
        /// The force goes straight into velocity whatever the mode, with no mass or time step
        /// applied, unlike Unity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The box turned and scaled with its object, as an axis-aligned box.</summary>
        internal (Vector3 min, Vector3 max) WorldBox()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1));
                var p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.Live())
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>
        /// Adds the screen position to the camera's position with no projection, unlike Unity's
        /// ScreenToWorldPoint.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal double until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;
        public WaitForSecondsRealtime(float time) { until = Engine.realtime + time; }
        public override bool keepWaiting => Engine.realtime < until;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? "" : Engine.Scenes[Engine.activeScene].name };

        public static void LoadScene(string name) => LoadScene(Engine.SceneIndex(name));
        public static void LoadScene(int index) => Engine.loads.Add(new AsyncOperation { scene = index });
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = Engine.SceneIndex(name) };
            Engine.loads.Add(op);
            return op;
        }
    }
}
