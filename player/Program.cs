// The host program: does the engine's part for the game's code on the stand-in in stubs/. It loads
// MenuScene, runs frames, turns typed commands (one a line on standard input) into key presses and
// pointer events, and prints the screen as text on `show`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        string data = Environment.GetEnvironmentVariable("CARDGAME_DATA");
        if (string.IsNullOrEmpty(data))
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardGame");
        Start(data);

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line);
    }

    /// <summary>Resets the engine on the save folder, loads MenuScene and runs a second of frames.</summary>
    internal static void Start(string data)
    {
        Directory.CreateDirectory(data);
        EngineHost.Reset(data);
        EngineHost.LoadScene("MenuScene");
        EngineHost.RunSeconds(1);
        s_heardFX = 0;
    }

    /// <summary>Runs one typed command, then a second of frames.</summary>
    internal static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try { Run(words); }
        catch (Exception e) { Debug.LogError(e); } // the engine logs a handler's exception and goes on
        EngineHost.RunSeconds(1);
    }

    static void Run(string[] w)
    {
        int n = 1;
        switch (w[0])
        {
            case "show":
                Show();
                break;
            case "click" when w.Length > 1 && (w.Length < 3 || int.TryParse(w[2], out n)):
                With(w[1], n, go => // a tap: down, up and click, as a touch screen sends them
                {
                    EngineHost.PointerDown(go);
                    EngineHost.PointerUp(go);
                    EngineHost.Click(go);
                });
                break;
            case "hold" when w.Length > 1 && (w.Length < 3 || int.TryParse(w[2], out n)):
                With(w[1], n, go =>
                {
                    EngineHost.PointerDown(go);
                    EngineHost.RunSeconds(0.6f);
                    EngineHost.PointerUp(go);
                });
                break;
            case "key" when w.Length == 2 && Enum.TryParse(w[1], true, out KeyCode key):
                EngineHost.PressKey(key);
                break;
            case "select" when w.Length == 3 && int.TryParse(w[2], out int index):
                With(w[1], 1, go => EngineHost.SelectDropdown(go, index));
                break;
            case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float sec):
                EngineHost.RunSeconds(sec);
                break;
            default:
                Console.WriteLine("? commands: show, click NAME [N], hold NAME [N], key KEYCODE, select NAME INDEX, wait SECONDS, quit");
                break;
        }
    }

    // Active objects depth first with their depth, in hierarchy order.
    internal static IEnumerable<(GameObject go, int depth)> Walk()
    {
        var stack = new Stack<(GameObject, int)>(EngineHost.RootObjects().Reverse().Select(go => (go, 0)));
        while (stack.Count > 0)
        {
            var (go, depth) = stack.Pop();
            if (!go.activeSelf) continue;
            yield return (go, depth);
            for (int i = go.transform.childCount - 1; i >= 0; i--)
                stack.Push((go.transform.GetChild(i).gameObject, depth + 1));
        }
    }

    static void With(string name, int n, Action<GameObject> act)
    {
        var go = Walk().Select(x => x.go).Where(g => Same(g.name, name)).Skip(n - 1).FirstOrDefault();
        if (go == null) Console.WriteLine($"no active object {name}" + (n > 1 ? $" #{n}" : ""));
        else act(go);
    }

    static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    static int s_heardFX; // effects already printed

    // One line per active object that holds a Text, an Image with a sprite or a Selectable, and per
    // ancestor of one (so that the tree reads), indented by depth.
    internal static void Show()
    {
        var all = Walk().ToList();
        var shown = new HashSet<GameObject>();
        foreach (var (go, _) in all)
            if (go.GetComponent<Text>() != null || go.GetComponent<Selectable>() != null || go.GetComponent<Image>()?.sprite != null)
                for (var t = go.transform; t != null && shown.Add(t.gameObject); t = t.parent) { }

        var seen = new Dictionary<string, int>();
        foreach (var (go, depth) in all)
        {
            string key = go.name.ToLowerInvariant();
            seen[key] = seen.GetValueOrDefault(key) + 1;
            if (!shown.Contains(go)) continue;

            string line = new string(' ', depth * 2) + go.name;
            if (all.Count(x => Same(x.go.name, go.name)) > 1) line += "#" + seen[key];
            var pos = ((RectTransform)go.transform).anchoredPosition;
            if (pos.x != 0 || pos.y != 0) line += $" @{pos.x:0},{pos.y:0}";
            var text = go.GetComponent<Text>();
            if (text != null) line += $" \"{text.text.Replace("\n", "\\n")}\"";
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) line += " sprite=" + image.sprite.name;
            var selectable = go.GetComponent<Selectable>();
            if (selectable is Toggle toggle) line += toggle.isOn ? " [x]" : " [ ]";
            if (selectable is Dropdown dropdown && dropdown.options.Count > 0) line += $" <{dropdown.options[dropdown.value].text}>";
            if (selectable != null && !selectable.interactable) line += " [off]";
            Console.WriteLine(line);
        }

        var sound = UnityEngine.Object.FindObjectOfType<Sound>();
        if (sound == null) return;
        var sources = sound.GetComponents<AudioSource>();
        var bgm = sources[0];
        var fx = sources[1];
        string music = bgm.isPlaying && bgm.clip != null ? bgm.clip.name : "-";
        var played = fx.Played.Skip(s_heardFX).ToList();
        s_heardFX = fx.Played.Count;
        Console.WriteLine($"sound: bgm={music} fx={(played.Count > 0 ? string.Join(",", played) : "-")}");
    }
}
