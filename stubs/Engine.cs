// Stand-in for the Unity engine, not the engine itself: the frame loop, scene loading, time, input and the
// other static services that the scripts call. The host (example/) registers the scenes, sets the input
// and calls Engine.Frame.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// What the host does in place of the engine's player: the build order, the scene builder, and frames.
    /// </summary>
    public static class Engine
    {
        public static string[] buildOrder = new string[0];
        /// <summary>
        /// Makes the named scene's objects, as loading its scene file would.
        /// </summary>
        public static Action<string> sceneBuilder;
        /// <summary>
        /// A tap on the GUI for the next frame, in GUI coordinates (origin top-left).
        /// </summary>
        public static Vector2? click;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string nextLevel;
        static readonly List<Timer> timers = new List<Timer>();
        static int frameCount;

        class Timer
        {
            public MonoBehaviour owner;
            public float at;
            public int frame;
            public Action action;
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action)
        {
            timers.Add(new Timer { owner = owner, at = Time.time + delay, frame = frameCount, action = action });
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + " in a coroutine of " + owner.GetType().Name + ": " + e.Message);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Schedule(owner, wait == null ? 0f : wait.seconds, () => Resume(owner, routine));
        }

        /// <summary>
        /// One frame of 1/60 s: Start where due, Update, due invokes and coroutines, OnGUI in GUI.depth order
        /// (lowest first), then the frame's input is cleared, destroyed objects go and a requested scene loads.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += 1f / 60f;
            MonoBehaviour[] running = Running();
            foreach (MonoBehaviour script in running)
            {
                script.Begin();
            }
            foreach (MonoBehaviour script in running)
            {
                if (script.gameObject.activeSelf)
                {
                    script.Call("Update", null);
                }
            }
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.frame < frameCount && timer.at <= Time.time && timers.Remove(timer) && timer.owner != null)
                {
                    timer.action();
                }
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour script in Running().OrderBy(s => s.guiDepth))
            {
                GUI.matrix = Matrix4x4.identity;
                GUI.enabled = true;
                GUI.current = script;
                script.Begin();
                script.Call("OnGUI", null);
            }
            GUI.current = null;
            Input.Clear();
            foreach (GameObject gameObject in doomed.ToArray())
            {
                Remove(gameObject);
            }
            doomed.Clear();
            if (nextLevel != null)
            {
                Load();
            }
        }

        /// <summary>
        /// Removes every object, kept ones too, and sets time and the application back, so that a test starts
        /// on a new engine.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Remove(gameObject);
            }
            timers.Clear();
            doomed.Clear();
            nextLevel = null;
            Input.Clear();
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0f;
            Time.timeScale = 1f;
            Application.isEditor = Application.quitRequested = false;
            Application.loadedLevelName = string.Empty;
            Application.openedURL = null;
            GUI.drawn.Clear();
            AudioSource.played.Clear();
        }

        static MonoBehaviour[] Running()
        {
            return scripts.Where(s => s.awoken && s.gameObject.activeSelf).ToArray();
        }

        static void Load()
        {
            string level = nextLevel;
            nextLevel = null;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (!gameObject.kept)
                {
                    Remove(gameObject);
                }
            }
            Time.timeSinceLevelLoad = 0f;
            Application.loadedLevelName = level;
            sceneBuilder(level);
        }

        static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                scripts.Remove(component as MonoBehaviour);
            }
            gameObject.transform.parent = null;
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Game time: it stops while timeScale is 0, and so do Invoke and WaitForSeconds.
        /// </summary>
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
        /// <summary>
        /// Real seconds since the scene loaded; it goes on while the game is paused.
        /// </summary>
        public static float timeSinceLevelLoad;
    }

    public static class Application
    {
        public static bool isEditor;
        public static string loadedLevelName = string.Empty;
        /// <summary>
        /// Set by Quit, for the host.
        /// </summary>
        public static bool quitRequested;
        /// <summary>
        /// The last address OpenURL was given, for the host.
        /// </summary>
        public static string openedURL;

        /// <summary>
        /// Loads the scene at the end of the frame: every object not kept by DontDestroyOnLoad goes.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.nextLevel = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.buildOrder[index]);
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
    }

    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        /// <summary>
        /// Screen coordinates: y counts up from the bottom.
        /// </summary>
        public Vector2 position;
    }

    /// <summary>
    /// Input for one frame, set by the host; Engine.Frame clears it.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool mouseUp;
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly HashSet<string> buttonsUp = new HashSet<string>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonsUp.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        internal static void Clear()
        {
            Engine.click = null;
            touches = new Touch[0];
            buttonsDown.Clear();
            buttonsUp.Clear();
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Preferences, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Texture> loaded = new Dictionary<string, Texture>();

        /// <summary>
        /// Loads Resources/path.png beside the assembly as a texture, its size read from the PNG header;
        /// null where there is no such file.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance = null)
        {
            if (!loaded.TryGetValue(path, out Texture texture))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
                if (File.Exists(file))
                {
                    byte[] header = new byte[24];
                    using (FileStream stream = File.OpenRead(file))
                    {
                        stream.ReadExactly(header);
                    }
                    texture = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)));
                    texture.name = path;
                }
                loaded[path] = texture;
            }
            return texture;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}
