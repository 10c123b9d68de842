using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Runs the example's level as the start does: frames with keys held, output captured.</summary>
static class Play
{
    public static BalthazarController Dog => GameObject.Find("Balthazar").GetComponent<BalthazarController>();

    public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    /// <summary>Builds the level and runs past the dog's freeze at the start.</summary>
    public static void Level(int frames = 55)
    {
        global::Level.Build();
        Frames(frames);
    }

    /// <summary>Runs frames holding the keys (left, right, up, down, space); returns what was printed.</summary>
    public static string Frames(int n, params string[] keys)
    {
        Input.Release();
        Input.SetAxis("Horizontal", (keys.Contains("right") ? 1 : 0) - (keys.Contains("left") ? 1 : 0));
        Input.SetAxis("Vertical", (keys.Contains("up") ? 1 : 0) - (keys.Contains("down") ? 1 : 0));
        Input.SetKey(KeyCode.Space, keys.Contains("space"));
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            for (int i = 0; i < n; i++) global::Level.Frame();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Runs frames until the condition holds, at most max; returns what was printed.</summary>
    public static string Until(Func<bool> condition, int max = 1000, params string[] keys)
    {
        string output = "";
        for (int i = 0; i < max && !condition(); i++) output += Frames(1, keys);
        return output;
    }

    /// <summary>Builds the level and puts the dog halfway down the swinging rope for one frame; returns the rope.</summary>
    public static ToyLine OnTheRope()
    {
        Level();
        ToyLine rope = Get<ToyLine>("Rope");
        Put("Balthazar", (56 + rope.getTip().x) / 2, (9.5f + rope.getTip().y) / 2);
        Frames(1);
        return rope;
    }

    public static void Put(string name, float x, float y) => GameObject.Find(name).transform.position = new Vector3(x, y);
}
