using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BI.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Starts the game as the host does (play/Scenes.cs) and plays it through frames and pointer events.
static class Game
{
    public static string dir;
    static StringWriter log;

    // A new device (fresh data folder), or the same one launched again; before runs ahead of the launch.
    public static void Start(Action before = null, bool again = false)
    {
        Kit.Fresh();
        string last = dir;
        dir = again ? dir : Directory.CreateTempSubdirectory("game-").FullName;
        Application.persistentDataPath = dir;
        before?.Invoke();
        if (!again && last != null)
        {
            Directory.Delete(last, true);
        }
        Console.SetOut(log = new StringWriter());
        Scenes.Start(dir);
        Player.Run(5);
    }

    public static string Out => log.ToString();

    public static T Get<T>() => UnityEngine.Object.FindObjectOfType<GameContextView>().context.injectionBinder.GetInstance<T>();

    public static IPlayerSave Save => Get<IPlayerSave>();

    public static CurrentGameplayInfo Info => Get<CurrentGameplayInfo>();

    public static MapModel Map => Get<GameplayWrapper>().mapModel;

    public static string Top => WindowManager.GetTopWindow()?.name;

    // An active object by its name, or by its last names up the tree ("TopPanel/Music").
    public static GameObject Ui(string path) => GameObject.Find(path);

    public static T Ui<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static TileView Tile(int x, int y) => Ui<TileView>("Tiles/Tile" + x + "_" + y);

    public static bool Interactable(string path) => Ui<Button>(path).interactable;

    // A tap or press as the host makes it: only on an object on screen whose graphics take raycasts.
    static GameObject Tappable(GameObject g)
    {
        Assert.True(g != null && g.activeInHierarchy, "no active object to tap");
        Assert.False(Program.OffScreen(g), g.name + " is off screen");
        Assert.False(Program.NoRaycast(g), g.name + " takes no taps");
        return g;
    }

    public static void Tap(GameObject g, float wait = 0.5f)
    {
        Player.Click(Tappable(g));
        Player.Run(wait);
    }

    public static void Tap(string path, float wait = 0.5f)
    {
        Tap(Ui(path), wait);
    }

    public static void Press(string path, float seconds)
    {
        GameObject g = Tappable(Ui(path));
        Player.PointerDown(g);
        Player.Run(seconds);
        Player.PointerUp(g);
    }

    public static void Back(float wait = 0.5f)
    {
        Player.PressBack();
        Player.Run(wait);
    }

    public static void Relaunch(Action before = null)
    {
        Start(before, true);
    }

    // Frames until done holds (at most seconds of them).
    public static void Until(Func<bool> done, float seconds = 60)
    {
        for (int i = 0; i < seconds * 30 && !done(); i++)
        {
            Player.Step();
        }
        Assert.True(done(), "timed out");
    }

    // Wins the level as a player would: finds turns that make every wire meet a wire (a search
    // over the tiles' rotations), taps each tile that often, then thenTap if given, and waits for
    // the win.
    public static void Solve(string thenTap = null)
    {
        Assert.False(Info.won, "won before a move");
        MapModel map = Map;
        TileRotator rotator = TileRotator.Get(map.type);
        List<TileModel> tiles = Kit.Tiles(map).ToList();
        var chosen = new Dictionary<TileModel, List<Point2D>>();
        var turns = new Dictionary<TileModel, int>();
        bool Fits(TileModel t, List<Point2D> wires)
        {
            foreach (Point2D d in rotator.directions)
            {
                TileModel n = map.GetTileByPositionAndConnection(t.position, d);
                if (wires.Contains(d) && n == null || n != null && chosen.TryGetValue(n, out var other) && wires.Contains(d) != other.Contains(d.Opposite()))
                {
                    return false;
                }
            }
            return true;
        }
        bool Search(int i)
        {
            if (i == tiles.Count)
            {
                return true;
            }
            TileModel t = tiles[i];
            for (int r = 0; r < (t.rotationEnabled ? rotator.steps : 1); r++)
            {
                List<Point2D> wires = rotator.Rotate(t.connections, t.rotation + r);
                if (Fits(t, wires))
                {
                    chosen[t] = wires;
                    turns[t] = r;
                    if (Search(i + 1))
                    {
                        return true;
                    }
                    chosen.Remove(t);
                }
            }
            return false;
        }
        Assert.True(Search(0), "no solution");
        foreach (TileModel t in tiles)
        {
            for (int r = 0; r < turns[t]; r++)
            {
                Tap(Tile(t.position.x, t.position.y).gameObject, 0);
            }
        }
        if (thenTap != null)
        {
            Tap(thenTap, 0);
        }
        Until(() => Info.won, 600);
    }
}
