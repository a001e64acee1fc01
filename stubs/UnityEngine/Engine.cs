// Stand-in for the Unity engine (not Unity): the host side. The host (a test or the example) makes
// objects, presses input and steps frames; each frame calls the scripts' messages as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string invoke;
            public double at;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now;
        static int frame;

        // Forgets every object, scene, input, time and flag.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            now = 0;
            frame = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Application.quitRequested = false;
            Input.Reset();
            SceneManager.Reset();
        }

        // Steps 0.02 s frames until that much time has passed, to the nearest frame.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--)
            {
                Step(0.02f);
            }
        }

        public static void Step(float seconds)
        {
            SceneManager.LoadPending();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Input.NextFrame();
            foreach (Component c in Live())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake", null);
                }
            }
            foreach (Component c in Live())
            {
                if (c.awoken && !c.started && Enabled(c))
                {
                    c.started = true;
                    Call(c, "Start", null);
                }
            }
            foreach (Component c in Live())
            {
                if (c.started && Enabled(c))
                {
                    Call(c, "Update", null);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < frame && now >= r.at - 1e-4)
                {
                    routines.Remove(r);
                    Advance(r);
                }
            }
            foreach ((Object obj, double at) d in destroys.ToArray())
            {
                if (now >= d.at - 1e-4)
                {
                    destroys.Remove(d);
                    Kill(d.obj);
                }
            }
            SceneManager.LoadPending();
        }

        static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects.ToArray())
            {
                // Only the object's own flag is checked, so a child of an inactive parent still
                // gets messages here; in Unity an inactive parent stops its children too.
                if (go.active)
                {
                    live.AddRange(go.components);
                }
            }
            return live;
        }

        static bool Enabled(Component c)
        {
            return !(c is Behaviour b) || b.enabled;
        }

        // Calls a message method found by its exact name, private ones too; an exception is logged, as Unity does.
        internal static void Call(Component c, string name, object value)
        {
            if (c.destroyed || !c.gameObject.active)
            {
                return;
            }
            for (Transform t = c.transform; t is not null; t = t.parent)
            {
                if (t.gameObject.dying)
                {
                    return;
                }
            }
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
            {
                m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(c.GetType(), name)] = m;
            }
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string invoke)
        {
            Advance(new Routine { owner = owner, body = body, invoke = invoke });
        }

        static void Advance(Routine r)
        {
            // Only destruction ends a coroutine here, so it keeps running after its GameObject is
            // deactivated, whereas Unity stops it then.
            if (r.owner == null)
            {
                return;
            }
            try
            {
                if (!r.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            r.at = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
            routines.Add(r);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string invoke)
        {
            routines.RemoveAll(r => r.owner == owner && r.invoke == invoke);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null)
            {
                return;
            }
            if (t <= 0 && obj is GameObject go)
            {
                go.dying = true;
            }
            destroys.Add((obj, now + t));
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
                foreach (GameObject child in objects.ToArray())
                {
                    if (ReferenceEquals(child.transform.parent, go.transform))
                    {
                        Kill(child);
                    }
                }
            }
        }

        // A scene load: every object not kept is destroyed.
        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.kept)
                {
                    Kill(go);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        // Keys and mouse buttons, boxed: a KeyCode never equals a button number.
        static readonly HashSet<object> held = new HashSet<object>(), pressed = new HashSet<object>(), released = new HashSet<object>();
        static readonly HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Press(KeyCode key) => Hold(key);
        public static void Release(KeyCode key) => Let(key);
        public static void PressMouse(int button) => Hold(button);
        public static void ReleaseMouse(int button) => Let(button);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        static void Hold(object k)
        {
            held.Add(k);
            pressed.Add(k);
        }

        static void Let(object k)
        {
            held.Remove(k);
            released.Add(k);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        /// <summary>
        /// Returns the host's value at once, and 0 for an axis never set. Unity smooths keyboard
        /// axes over frames and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            up.Clear();
            up.UnionWith(released);
            released.Clear();
        }

        internal static void Reset()
        {
            foreach (HashSet<object> set in new[] { held, pressed, released, down, up })
            {
                set.Clear();
            }
            axes.Clear();
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist here, and their numbers are not Unity's KeyCode values.
        /// </summary>
        E, G, O, Escape, LeftShift, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// Only sets a flag for the host to read, whereas Unity's Quit shuts down the running
        /// player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
