// A stand-in for the Unity engine: the frame loop, time, input and the small static helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it runs frames and unloads the scene.
    /// </summary>
    public static class Engine
    {
        private static int frame;
        private static readonly List<(IEnumerator routine, int frame, double due)> routines = new List<(IEnumerator, int, double)>();

        private static double time
        {
            get { return frame * (double)Time.deltaTime; }
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return GameObject.live; }
        }

        /// <summary>
        /// Start on behaviours not yet started, Update on each, due coroutines, then OnRenderImage
        /// on behaviours beside a Camera; only objects active in the hierarchy take part.
        /// </summary>
        public static void Frame()
        {
            frame++;
            MonoBehaviour[] behaviours = Active().OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.destroyed && b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (var waiting in routines.Where(r => r.frame < frame && r.due <= time + 1e-6).ToArray())
            {
                routines.Remove(waiting);
                Run(waiting.routine);
            }
            foreach (Camera cam in Active().OfType<Camera>().ToArray())
            {
                RenderTexture image = new RenderTexture { name = cam.gameObject.name };
                cam.targetTexture = new RenderTexture();
                foreach (MonoBehaviour behaviour in cam.gameObject.components.OfType<MonoBehaviour>())
                {
                    Call(behaviour, "OnRenderImage", image, cam.targetTexture);
                }
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Destroys every live object, so that the next scene starts fresh.
        /// </summary>
        public static void Unload()
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                go.Remove();
            }
            routines.Clear();
        }

        /// <summary>
        /// Runs the routine up to its next yield; a WaitForSeconds resumes it once that much time
        /// has passed, anything else on the next frame.
        /// </summary>
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0f;
                routines.Add((routine, frame, time + wait));
            }
        }

        private static IEnumerable<Component> Active()
        {
            return GameObject.live.Where(go => go.activeInHierarchy).SelectMany(go => go.components);
        }

        private static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        A,
        D,
        E,
        H,
        M,
        Q,
        S,
        W,
    }

    /// <summary>
    /// The host presses and releases keys between frames.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
