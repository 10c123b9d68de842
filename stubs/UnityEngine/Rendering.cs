// Part of the stand-in for the Unity engine: the rendering-side parts, kept as state; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        /// <summary>
        /// Apply does nothing in this stub, and the pixels are read straight from the array. Unity
        /// uploads the pixel changes to the graphics card.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>
        /// The pivot argument is dropped in this stub, so SpriteRenderer.bounds always centres on
        /// the transform. Unity offsets the sprite by its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public int sortingOrder;
        public Material material = new Material();

        public Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(
                    sprite.rect.width / sprite.pixelsPerUnit * Math.Abs(s.x), sprite.rect.height / sprite.pixelsPerUnit * Math.Abs(s.y), 0));
            }
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f, farClipPlane = 1000;
        /// <summary>
        /// The screen size is fixed at 1366 by 768 pixels in this stub. Unity reports the real size
        /// of the camera's target.
        /// </summary>
        public int pixelWidth => 1366;
        public int pixelHeight => 768;
        public static Camera current { get; internal set; }
        float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public static Camera main => GameObject.scene.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
        public static void SetupCurrent(Camera c) => current = c;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x / pixelWidth - 0.5f) * 2 * halfWidth, c.y + (s.y / pixelHeight - 0.5f) * 2 * orthographicSize, c.z + s.z);
        }

        internal Plane[] FrustumPlanes()
        {
            Vector3 c = transform.position;
            return new[]
            {
                new Plane(new Vector3(1, 0), c - new Vector3(halfWidth, 0)), new Plane(new Vector3(-1, 0), c + new Vector3(halfWidth, 0)),
                new Plane(new Vector3(0, 1), c - new Vector3(0, orthographicSize)), new Plane(new Vector3(0, -1), c + new Vector3(0, orthographicSize)),
                new Plane(new Vector3(0, 0, 1), c + new Vector3(0, 0, nearClipPlane)), new Plane(new Vector3(0, 0, -1), c + new Vector3(0, 0, farClipPlane)),
            };
        }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) => camera.FrustumPlanes();

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                // The box corner furthest along the plane's inward normal.
                Vector3 far = new Vector3(p.normal.x >= 0 ? bounds.max.x : bounds.min.x,
                    p.normal.y >= 0 ? bounds.max.y : bounds.min.y, p.normal.z >= 0 ? bounds.max.z : bounds.min.z);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
        public int shortNameHash => Animator.StringToHash(state);
    }

    /// <summary>Keeps parameters and a current state; with no controller here, a host plays the states.</summary>
    public class Animator : Behaviour
    {
        /// <summary>For the host: the parameters as set (bools, floats, and true for triggers).</summary>
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state = "idle";

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        internal MinMaxCurve rate;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public EmissionModule emission => new EmissionModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rate { get => system.rate; set => system.rate = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            // Instead of playing sound, this stub writes a "play" line with the clip name to the
            // console, and the tests read that line back.
            if (clip != null) Console.WriteLine("play " + clip.name);
        }
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Canvas : Behaviour { }
}
