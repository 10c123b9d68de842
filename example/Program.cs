// The start: builds the level, then reads commands from standard input, one a line:
//   N [left|right|up|down|space]...   runs N frames holding those keys, then prints the status
//   dump                              prints every object with its position and visible state
//   click                             clicks the Patreon button
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Invariant culture makes every number print with a dot as the decimal separator, so output does
// not depend on the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Level.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are removed, so runs of spaces are harmless.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Blank lines and lines starting with # are skipped, so input scripts can carry comments.
    if (words.Length == 0 || words[0].StartsWith("#")) continue;
    if (words[0] == "dump") Dump();
    else if (words[0] == "click") GameObject.Find("PatreonButton").GetComponent<Button>().Click();
    else if (int.TryParse(words[0], out int frames))
    {
        // Release first clears keys held by the previous command, so each line states the whole
        // set of held keys.
        Input.Release();
        // Right and left together cancel out, since 1 - 1 gives 0. Words other than the five key
        // names are ignored.
        Input.SetAxis("Horizontal", (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0));
        Input.SetAxis("Vertical", (words.Contains("up") ? 1 : 0) - (words.Contains("down") ? 1 : 0));
        Input.SetKey(KeyCode.Space, words.Contains("space"));
        // A count of 0 or less runs no frame and only prints the status.
        for (int i = 0; i < frames; i++) Level.Frame();
        Status();
    }
    else Console.WriteLine("unknown command: " + line);
}

static void Status()
{
    GameObject dog = GameObject.Find("Balthazar");
    BalthazarController b = dog.GetComponent<BalthazarController>();
    // A Transform enumerates its children, so this lists the Canvas children whose names start
    // with ThoughtBOX, each text in quotes.
    IEnumerable<string> bubbles = GameObject.Find("Canvas").transform.Cast<Transform>()
        .Where(t => t.name.StartsWith("ThoughtBOX")).Select(t => $"\"{t.GetComponent<Text>().text}\"");
    Console.WriteLine($"t={Time.time:0.00} dog={dog.transform.position} v={b.r.velocity} smarts={b.smarts:0.00} " +
        $"grounded={b.grounded} hanging={b.hanging} frozen={b.frozen} dustin={GameObject.Find("Dustin").transform.position} " +
        $"camera={GameObject.Find("MainCamera").transform.position} bubbles=[{string.Join(", ", bubbles)}]");
}

static void Dump()
{
    foreach (GameObject g in Host.Objects)
    {
        List<string> parts = new List<string> { $"{g.name} {g.transform.position} rotation={g.transform.rotation.eulerAngles.z:0} layer={g.layer} tag={g.tag}" };
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer s)
            parts.Add($"sprite={s.sprite?.name ?? "none"} enabled={s.enabled} flipX={s.flipX} alpha={s.color.a:0.00}");
        // Counts pixels with alpha exactly 1 along the row at height / 2; a 100-wide texture with
        // 40 such pixels prints filled=40/100.
        if (g.GetComponent<SpriteRenderer>()?.sprite?.texture is Texture2D x) parts.Add($"filled={Enumerable.Range(0, x.width).Count(i => x.GetPixel(i, x.height / 2).a == 1)}/{x.width}");
        if (g.GetComponent<Text>() is Text t) parts.Add($"text=\"{t.text}\" enabled={t.enabled} alpha={t.color.a:0.00}");
        // Distinct drops a component returned by more than one of these lookups, so each one
        // prints once.
        foreach (Behaviour ui in new Behaviour[] { g.GetComponent<Button>(), g.GetComponent<Image>(), g.GetComponent<Shadow>(), g.GetComponent<Outline>() }.Where(c => c != null).Distinct())
            parts.Add($"{ui.GetType().Name}.enabled={ui.enabled}");
        if (g.GetComponent<Light>() is Light l) parts.Add($"light={l.intensity:0.00}");
        if (g.GetComponent<Animator>() is Animator a)
            parts.Add($"state={a.state} {string.Join(" ", a.parameters.Select(p => $"{p.Key}={p.Value}"))}");
        if (g.GetComponent<ParticleSystem>() is ParticleSystem p) parts.Add($"playing={p.isPlaying}");
        // Only the first collider of an object is shown.
        if (g.GetComponent<Collider2D>() is Collider2D c) parts.Add($"collider enabled={c.enabled} trigger={c.isTrigger}");
        Console.WriteLine(string.Join("  ", parts));
    }
}
