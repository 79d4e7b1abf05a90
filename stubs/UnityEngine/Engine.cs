// Plain stand-in for the Unity engine, not the engine: the one scene and its frames, input, time, log and quitting.
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own driver, in place of the engine's player loop: whoever runs the game builds the
    /// objects, sets the held keys and calls Frame.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1 / 60f;
        public static readonly List<GameObject> objects = new();
        public static bool quit { get; internal set; }
        internal static readonly HashSet<GameObject> destroyed = new();
        static readonly HashSet<MonoBehaviour> started = new();

        /// <summary>Empties the scene and starts time, input and contacts afresh.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            Physics.ignored.Clear();
            Physics.contacts.Clear();
            Input.Press();
            Input.mousePosition = Vector3.zero;
            Time.time = 0;
            quit = false;
        }

        /// <summary>Start for behaviours newly active, one physics step, Update, then removal of what Destroy marked.</summary>
        public static void Frame()
        {
            Input.Next();
            foreach (var behaviour in Behaviours().Where(started.Add).ToList()) Call(behaviour, "Start");
            Physics.Step(frameTime);
            foreach (var behaviour in Behaviours().Where(started.Contains).ToList()) Call(behaviour, "Update");
            foreach (var gameObject in destroyed)
            {
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Forget(gameObject);
            }
            destroyed.Clear();
            Time.time += frameTime;
        }

        static void Forget(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children) Forget(child.gameObject);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        /// <summary>Calls the method of that name on each script of an active object.</summary>
        internal static void Send(GameObject gameObject, string message, object argument)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, argument);
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] arguments) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    public enum KeyCode { None, Space, A, D, E, Q, S, LeftArrow, RightArrow, DownArrow, Escape, F1, Mouse0 }

    public static class Input
    {
        static HashSet<KeyCode> held = new(), before = new(), down = new();

        /// <summary>The pointer in pixels, set by whoever runs the frames.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Presses these keys anew and holds them, and only them, until the next call.</summary>
        public static void Press(params KeyCode[] keys)
        {
            held = new(keys);
            before.Clear();
        }

        internal static void Next()
        {
            down = new(held.Except(before));
            before = new(held);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && held.Contains(KeyCode.Mouse0);

        /// <summary>-1, 0 or 1 from A and D and the left and right arrows; no smoothing.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal") throw new ArgumentException($"Input axis {axisName} is not set up");
            return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Ends the run: whoever runs the frames stops when Engine.quit is set.</summary>
        public static void Quit() => Engine.quit = true;
    }
}
