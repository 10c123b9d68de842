// Part of the stand-in for the Unity engine: the frame loop, time, input, logging and layers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's part, not Unity API: runs frames and clears the scene.</summary>
    public static class Host
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Advances one frame: Awake and Start for new scripts, FixedUpdate, the physics step, Update.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> fresh = GameObject.unstarted.ToList();
            GameObject.unstarted.Clear();
            foreach (MonoBehaviour m in fresh) Call(m, "Awake");
            foreach (MonoBehaviour m in fresh) Call(m, "Start");
            foreach (MonoBehaviour m in Scripts()) if (m.enabled) Call(m, "FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour m in Scripts()) if (m.enabled) Call(m, "Update");
            Time.time += Time.deltaTime;
        }

        /// <summary>Empties the scene and resets time, input and loaded resources, so that a new level can be built.</summary>
        public static void Clear()
        {
            foreach (GameObject g in GameObject.scene.ToList()) g.Remove();
            GameObject.unstarted.Clear();
            Physics2D.contacts.Clear();
            lock (Resources.loaded) Resources.loaded.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.Release();
            Camera.current = null;
        }

        /// <summary>The live objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => GameObject.scene.ToList();

        static IEnumerable<MonoBehaviour> Scripts() => GameObject.All<MonoBehaviour>();

        internal static void Send(GameObject g, string method, object arg)
        {
            if (!g.destroyed)
                foreach (MonoBehaviour m in g.Components.OfType<MonoBehaviour>()) Call(m, method, arg);
        }

        static void Call(MonoBehaviour m, string method, params object[] args)
        {
            if (m.gameObject.destroyed) return;
            Type type = m.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[(type, method)] = info;
            }
            try
            {
                info?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a failing script is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime => deltaTime;
    }

    public enum KeyCode { Space, Joystick1Button0 }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>For the host: holds an axis at a value from -1 to 1.</summary>
        public static void SetAxis(string name, float value) => axes[name] = Math.Clamp(value, -1, 1);

        /// <summary>For the host: presses or releases a key.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }

        /// <summary>For the host: releases every key and axis.</summary>
        public static void Release()
        {
            axes.Clear();
            keys.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5
        };

        public static int NameToLayer(string name)
        {
            lock (layers)
            {
                if (!layers.TryGetValue(name, out int layer))
                    layers[name] = layer = Math.Max(7, layers.Values.Max()) + 1;
                return layer;
            }
        }
    }
}
