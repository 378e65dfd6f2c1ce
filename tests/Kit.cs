using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// The Unity stand-in is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Shared setup for the rule tests.
static class Kit
{
    // No objects, a fresh data folder, remote config usable again.
    public static string Fresh()
    {
        Player.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "rule-tests-" + Environment.ProcessId);
        if (Directory.Exists(dir))
        {
            Directory.Delete(dir, true);
        }
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        typeof(VELREVEL.Backend.RemoteConfig).GetField("remoteConfigError", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        VELREVEL.Backend.RemoteConfig.OnChange = null;
        return dir;
    }

    // The remote config stand-in's server: key/value strings in the data folder.
    public static void Server(object values)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "remote_config.json"), Newtonsoft.Json.JsonConvert.SerializeObject(values));
    }

    public static MapModel Map(bool hex, int width, int height)
    {
        return MapFactory.CreateMap(hex ? typeof(DirectionHex) : typeof(Direction), new Point2D(width, height));
    }

    // code: one '1' per connection in sprite-code order (up, right, down, left or N, NE, SE, S, SW, NW).
    public static TileModel Tile(MapModel map, int x, int y, string code, TileType type = TileType.Standard)
    {
        List<Point2D> directions = TileRotator.Get(map.type).directions;
        var connections = new List<Point2D>();
        for (int i = 0; i < code.Length; i++)
        {
            if (code[i] == '1')
            {
                connections.Add(directions[i]);
            }
        }
        TileModel tile = MapFactory.CreateTile(map.type, x * 100 + y, new Point2D(x, y), 0, connections, map, type);
        map.AddTile(tile);
        return tile;
    }

    public static IEnumerable<TileModel> Tiles(MapModel map)
    {
        for (int x = 0; x < map.size.x; x++)
        {
            for (int y = 0; y < map.size.y; y++)
            {
                if (map.GetTile(x, y) != null)
                {
                    yield return map.GetTile(x, y);
                }
            }
        }
    }

    // Tile centres as MapModel documents them: hexes one unit high, odd columns half a row higher.
    public static (double x, double y) Centre(MapModel map, Point2D p)
    {
        return map.type == typeof(DirectionHex) ? (p.x * Math.Sqrt(3) / 2, p.y + 0.5 * (p.x & 1)) : (p.x, p.y);
    }

    // A save with no services behind it, as the game context would inject it.
    public static PlayerSave Save()
    {
        PlayerSave save = new GameObject("Save").AddComponent<PlayerSave>();
        save.onPlayerSaveChangeSignal = new OnPlayerSaveChangeSignal();
        save.currentGameplayInfo = new CurrentGameplayInfo { bPlayingMaxLevel = false };
        return save;
    }

    public static LevelContainer Levels()
    {
        LevelContainer levels = new GameObject("Levels").AddComponent<LevelContainer>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "LevelContainer.json")), levels);
        return levels;
    }

    public static int Today
    {
        get { return DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear; }
    }
}
