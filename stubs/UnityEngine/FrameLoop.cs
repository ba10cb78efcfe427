// A stand-in for the Unity engine: the level's objects and the frame loop that sends the scripts'
// messages in Unity's order. The stand-in's own entry, for the example and tests.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>One frame: Start for new behaviours, FixedUpdate and the bodies' movement (not at
        /// timeScale 0), Update, OnGUI, then time moves on.</summary>
        public static void RunFrame(float step = 0.02f)
        {
            Time.deltaTime = step * Time.timeScale;
            List<MonoBehaviour> behaviours = objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                behaviours.ForEach(b => Send(b, "FixedUpdate"));
                foreach (Rigidbody body in objects.Where(o => o.live).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                    body.Move(Time.deltaTime);
            }
            behaviours.ForEach(b => Send(b, "Update"));
            GUI.drawn.Clear();
            behaviours.ForEach(b => Send(b, "OnGUI"));
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.mouseHeldLastFrame = Input.mouseHeld;
        }

        /// <summary>Empties the level and resets time, input and screen, so each run starts fresh.</summary>
        public static void ClearLevel()
        {
            objects.Clear();
            GUI.drawn.Clear();
            Time.deltaTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            Input.acceleration = Input.mousePosition = Vector3.zero;
            Input.touches = new Touch[0];
            Input.mouseHeld = Input.mouseHeldLastFrame = false;
            Input.axes.Clear();
            Input.keys.Clear();
            Screen.width = 800;
            Screen.height = 480;
            Application.isEditor = false;
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            if (behaviour.gameObject.live) Call(behaviour, message);
        }

        /// <summary>Calls the method of that name, public or not, declared on the behaviour's class or a base of it.</summary>
        internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, flags);
                if (method == null) continue;
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                return;
            }
        }
    }
}
