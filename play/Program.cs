using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The host: plays the Unity player's part. Options: --data DIR (persistentDataPath, default a
// fresh temp folder), --lang ID (device language, e.g. ar_SA), --fblink URL (Facebook deferred
// app link), --installed IDS (apps on the device, comma-separated). Commands on standard input,
// one a line (see Usage); object paths are in Scenes.cs.
public static class Program
{
    const string Usage = "commands: wait SECONDS | click PATH | press PATH SECONDS | back | focus true|false | offline true|false | link URL | notify ID | dump [PATH] | quit";

    public static void Main(string[] args)
    {
        string data = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--lang": PreciseLocale.languageOverride = args[i + 1]; break;
                case "--fblink": Facebook.Unity.FB.deferredAppLink = args[i + 1]; break;
                case "--installed": Android.Device.installedPackages.AddRange(args[i + 1].Split(',')); break;
            }
        }
        data = data ?? Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Console.WriteLine("data: " + data);
        Scenes.Start(data);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (line == "quit")
            {
                return;
            }
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                Console.WriteLine(Usage);
            }
            // A few frames after each command, so the game reacts.
            Player.Run(0.1f);
        }
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Player.Run(Number(arg));
                break;
            case "click":
                Act(arg, g => Tap(g, () => Player.Click(g)));
                break;
            case "press":
                int cut = arg.LastIndexOf(' ');
                Act(arg.Substring(0, cut), g => Tap(g, () =>
                {
                    Player.PointerDown(g);
                    Player.Run(Number(arg.Substring(cut + 1)));
                    Player.PointerUp(g);
                }));
                break;
            case "back":
                Player.PressBack();
                Player.Step();
                break;
            case "focus":
                Player.Focus(bool.Parse(arg));
                break;
            case "offline":
                PlayGames.PlayGamesPlatform.offline = bool.Parse(arg);
                Application.internetReachability = PlayGames.PlayGamesPlatform.offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "link":
                Firebase.DynamicLinks.DynamicLinks.Deliver(arg);
                break;
            case "notify":
                UTNotifications.Manager.Click(int.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "dump":
                if (arg == "")
                {
                    foreach (GameObject root in Player.roots)
                    {
                        Dump(root, 0);
                    }
                }
                else
                {
                    Act(arg, g => Dump(g, 0));
                }
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Act(string path, Action<GameObject> action)
    {
        GameObject g = GameObject.Find(path);
        if (g == null)
        {
            Console.WriteLine("no active object " + path);
        }
        else
        {
            action(g);
        }
    }

    // As Unity's raycast: a UI object off screen, or whose graphic takes no raycasts, gets no tap.
    static void Tap(GameObject g, Action tap)
    {
        string blocked = OffScreen(g) ? "off screen" : NoRaycast(g) ? "not a raycast target" : null;
        if (blocked != null)
        {
            Console.WriteLine("no tap on " + g.name + ": " + blocked);
        }
        else
        {
            tap();
        }
    }

    public static bool OffScreen(GameObject g)
    {
        Vector3 p = g.transform.position;
        return g.transform is RectTransform && (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height);
    }

    public static bool NoRaycast(GameObject g)
    {
        return Array.Exists(g.GetComponents<Graphic>(), x => !x.raycastTarget);
    }

    // One line per active object: its name and what it shows.
    static void Dump(GameObject g, int depth)
    {
        if (!g.activeInHierarchy)
        {
            return;
        }
        var s = new StringBuilder(new string(' ', depth * 2) + g.name);
        foreach (Component c in g.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t: s.Append(" text=\"" + t.text.TrimEnd('\r', '\n').Replace("\n", "\\n") + "\" " + Hex(t.color)); break;
                case Image i: s.Append(" image=" + Name(i.sprite) + " " + Hex(i.color) + (i.fillAmount < 1 ? " fill=" + F(i.fillAmount) : "")); break;
                case SpriteRenderer r: s.Append(r.enabled ? " sprite=" + Name(r.sprite) + " " + Hex(r.color) : " sprite=off"); break;
                case MeshRenderer m when m.sharedMaterial: s.Append(" top=" + Hex(m.sharedMaterial.GetColor("_TopColor")) + " bottom=" + Hex(m.sharedMaterial.GetColor("_BottomColor"))); break;
                case Button b: s.Append(b.interactable ? " interactable" : " locked"); break;
                case CanvasGroup cg: s.Append(" alpha=" + F(cg.alpha)); break;
            }
        }
        Transform tr = g.transform;
        if (g.GetComponent<Graphic>() != null && OffScreen(g))
        {
            s.Append(" offscreen");
        }
        if (NoRaycast(g))
        {
            s.Append(" notap");
        }
        if (Math.Abs(tr.localEulerAngles.z) > 0.01f)
        {
            s.Append(" rot=" + F(tr.localEulerAngles.z));
        }
        if (tr.localScale != Vector3.one)
        {
            s.Append(" scale=" + F(tr.localScale.x));
        }
        Console.WriteLine(s);
        foreach (Transform child in tr)
        {
            Dump(child.gameObject, depth + 1);
        }
    }

    static string Name(UnityEngine.Object o)
    {
        return !o ? "none" : !string.IsNullOrEmpty(o.name) ? o.name : o is Sprite sprite && sprite.texture ? sprite.texture.width + "x" + sprite.texture.height : "unnamed";
    }

    static string F(float f)
    {
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Hex(Color c)
    {
        return "#" + B(c.r) + B(c.g) + B(c.b) + B(c.a);
    }

    static string B(float v)
    {
        return ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2");
    }
}
