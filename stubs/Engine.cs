// Stand-in for what the Unity engine and the device do around the scripts: the frame loop, which no scene holds,
// the loading of a scene, and the keys and mouse clicks that the host hands in.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 1f / 30f;
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // One frame: Start() once before a behaviour's first Update(), Update() on active, enabled behaviours,
        // then the Invoke calls that are due; then Time.time moves on.
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.scene)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        behaviours.Add(mb);
                    }
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                // Start runs here even on a disabled behaviour, whereas Unity waits until it is
                // enabled.
                if (Live(mb) && started.Add(mb))
                {
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (Live(mb) && mb.enabled && started.Contains(mb))
                {
                    Call(mb, "Update");
                }
            }
            foreach (var due in invokes.FindAll(i => i.time <= Time.time))
            {
                invokes.Remove(due);
                Call(due.target, due.method);
            }
            // Time moves a fixed frameTime per frame here, not by real time as in Unity.
            Time.time += frameTime;
            Input.EndFrame();
        }

        // Loading a scene drops every object but those kept by DontDestroyOnLoad.
        public static void LoadScene()
        {
            GameObject.scene.RemoveAll(go => !go.keepOnLoad);
            invokes.Clear();
        }

        private static bool Live(MonoBehaviour mb)
        {
            return mb.gameObject.activeSelf && GameObject.scene.Contains(mb.gameObject);
        }

        private static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public enum KeyCode
    {
        R
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        private static bool clicked;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 reports a press here, whereas Unity reports each mouse button.
            return clicked && button == 0;
        }

        // What the device delivers: a key held down until it is let go, and a click for one frame.
        public static void HoldKey(KeyCode key)
        {
            held.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        public static void Click(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            clicked = true;
        }

        internal static void EndFrame()
        {
            released.Clear();
            clicked = false;
        }
    }
}
