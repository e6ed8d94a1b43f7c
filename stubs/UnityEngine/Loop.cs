// Stand-in for the Unity engine (UnityEngine API used by AI Designer); plain, no renderer. Frame loop, time, input, console.
//
// How a host (test or example) drives it:
//   EngineLoop.Reset();                                  // empty scene, clock 0, no invokes/input/log, Random seed 0
//   var go = new GameObject("Agent");                    // every GameObject is in the one scene
//   var ai = go.AddComponent<SomeBehaviour>();           // Awake + OnEnable run now (object active)
//   ai.someField = 3;
//   EngineLoop.Step(0.02f);                              // one frame: Start, FixedUpdate (0.02 s steps) + physics and
//                                                        // triggers, due Invokes, Update, LateUpdate, pending Destroys
//   EngineLoop.Run(2f);                                  // frames of 0.02 s until 2 s of simulated time passed
//   var bullet = EngineLoop.Prefab("Bullet");            // a prefab asset: set up like a GameObject, but kept out of the
//                                                        // scene (no messages, not found by Find, physics or
//                                                        // FindObjectsOfType); Instantiate makes active scene copies
// Input.SetKeyDown/SetKeyUp/SetKey/SetAxis/mousePosition set input (down/up last for the next Step only);
// Debug.logLines keeps the last console lines (exceptions thrown inside messages are logged there, as in Unity).
// Destroy takes effect at the end of the current (or next) Step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static double fixedClock;

        public static void Reset()
        {
            Scene.Clear();
            Physics.Reset();
            AI.NavMesh.area = null;
            Time.now = 0; Time.deltaTime = 0f; fixedClock = 0;
            Input.Reset();
            Debug.logLines.Clear();
            Random.InitState(0);
        }

        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static void Step(float dt)
        {
            Time.now += dt;
            foreach (var mb in Scene.pendingStart.ToArray())
                if (mb.destroyed) Scene.pendingStart.Remove(mb);
                else if (mb.live) { Scene.pendingStart.Remove(mb); mb.started = true; Scene.Call(mb, "Start"); }
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedClock + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                fixedClock += Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            RunInvokes();
            Each("Update");
            Each("LateUpdate");
            foreach (var d in Scene.destroyQueue.Where(d => d.due <= Time.now + 1e-6).ToArray())
            {
                Scene.destroyQueue.Remove(d);
                Scene.DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            double end = Time.now + seconds - 1e-6;
            while (Time.now < end) Step(dt);
        }

        static void Each(string message)
        {
            foreach (var mb in Scene.behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed) Scene.Call(mb, message);
        }

        static void RunInvokes()
        {
            Scene.invokes.RemoveAll(p => p.target.destroyed);
            for (;;)
            {
                var p = Scene.invokes.Where(x => x.due <= Time.now + 1e-6 && x.target.gameObject.activeInHierarchy).OrderBy(x => x.due).FirstOrDefault();
                if (p == null) return;
                if (p.rate < 0f) Scene.invokes.Remove(p);
                else p.due += Math.Max(p.rate, 1e-3f);
                Scene.Call(p.target, p.method);
            }
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s here; in Unity fixedDeltaTime defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { Alpha1 = 49, Alpha2 = 50, Alpha3 = 51 }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws an ArgumentException for an
        /// axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static void SetKeyDown(KeyCode key) { down.Add(key); held.Add(key); }
        public static void SetKeyUp(KeyCode key) { up.Add(key); held.Remove(key); }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) held.Add(key); else held.Remove(key); }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { EndFrame(); held.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        public static readonly List<string> logLines = new List<string>();

        static void Write(string kind, object message)
        {
            string line = kind + (message ?? "Null");
            Console.WriteLine(line);
            logLines.Add(line);
            if (logLines.Count > 500) logLines.RemoveAt(0);
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
