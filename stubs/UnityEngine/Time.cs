// Stand-in for Unity's Time and Debug (the engine is not rebuilt here): one clock advanced by Engine.Frame;
// Debug writes one line per call to the console.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double timeD, unscaledD;   // summed in double so long runs do not drift
        public static float time => (float)timeD;
        public static float deltaTime { get; private set; }
        public static float unscaledTime => (float)unscaledD;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledD += step;
            deltaTime = step * timeScale;
            timeD += deltaTime;
        }
        internal static void Reset()
        {
            timeD = unscaledD = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(Str(message));
        /// <summary>
        /// The context argument is dropped in this stub. Unity uses it to highlight the object when
        /// the console entry is selected.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Out.WriteLine("WARNING: " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Out.WriteLine("ERROR: " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e)
        {
            // the first frame in the game's own code, where the fault shows
            string[] lines = e.StackTrace?.Split('\n').Select(l => l.Trim()).ToArray() ?? new string[0];
            string at = lines.FirstOrDefault(l => !l.StartsWith("at System.") && !l.Contains("/stubs/")) ?? lines.FirstOrDefault();
            LogError($"{e.GetType().Name}: {e.Message}" + (string.IsNullOrEmpty(at) ? "" : " | " + at));
        }
        public static void LogException(Exception e, Object context) => LogException(e);
        /// <summary>
        /// These draw nothing in this stub. Unity shows the lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        static string Str(object m) => m == null ? "Null" : m.ToString();
    }
}
