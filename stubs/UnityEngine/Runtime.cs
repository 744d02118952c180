// Unity stand-in: input from keys that the host holds and releases, game time, the log, quitting
// and the coroutines' wait instructions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Mouse0,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new(), heldBefore = new();

        /// <summary>
        /// The host presses (true) or releases (false) a key or mouse button.
        /// </summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        internal static void Clear()
        {
            held.Clear();
            heldBefore.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>
        /// The arrow keys' axes: -1, 0 or 1.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Held(KeyCode.RightArrow) - Held(KeyCode.LeftArrow),
            "Vertical" => Held(KeyCode.UpArrow) - Held(KeyCode.DownArrow),
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup."),
        };

        private static int Held(KeyCode key) => held.Contains(key) ? 1 : 0;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>
    /// Waits in game time; WaitForSecondsRealtime counts the same, as time is never scaled here.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
