// Part of the stand-in for the Unity engine: loads the files under Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            lock (loaded)
            {
                if (!loaded.TryGetValue((path, typeof(T)), out Object o))
                    loaded[(path, typeof(T))] = o = Read(Path.Combine(AppContext.BaseDirectory, "Resources", path), typeof(T));
                return o as T;
            }
        }

        static Object Read(string path, Type type)
        {
            string name = Path.GetFileName(path);
            // In this stub a .wav or .ttf file yields an object that holds only a name. Unity
            // loads the sound or font data.
            if (File.Exists(path + ".wav")) return new AudioClip { name = name };
            if (File.Exists(path + ".ttf")) return new Font { name = name };
            if (!File.Exists(path + ".png")) return null;
            ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(path + ".png"), ColorComponents.RedGreenBlueAlpha);
            Texture2D texture = new Texture2D(image.Width, image.Height) { name = name };
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    // PNG rows run top down; Unity's pixel rows run bottom up.
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    byte[] d = image.Data;
                    texture.SetPixel(x, y, new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f));
                }
            return type == typeof(Sprite)
                ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100)
                : texture;
        }
    }
}
