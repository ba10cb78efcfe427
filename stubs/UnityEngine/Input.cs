// A stand-in for the Unity engine: time, input, screen and application state, set by the example and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame step times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        public static float timeSinceLevelLoad;
    }

    public static class Input
    {
        public static Vector3 acceleration, mousePosition;
        public static Touch[] touches = new Touch[0];
        /// <summary>Whether the left mouse button is down this frame.</summary>
        public static bool mouseHeld;
        internal static bool mouseHeldLastFrame;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;
        /// <summary>
        /// An axis that was never set gives 0 here, where Unity reports an error for a name missing
        /// from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 is tracked; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !mouseHeldLastFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseHeldLastFrame;
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Space }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class Application
    {
        public static bool isEditor;
        public static int loadedLevel;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
