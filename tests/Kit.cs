using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The Unity stand-in is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Shared setup for the tests.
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

    // The server's promo list: per app a full (3x2) and a mini (2x2) image under server/<bundle>.
    public static void Promos(params (string bundle, float priority)[] apps)
    {
        var list = apps.Select(a =>
        {
            string dir = Path.Combine(Application.persistentDataPath, "server", a.bundle);
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, "full.png"), new Texture2D(3, 2, TextureFormat.RGB24, false).EncodeToPNG());
            File.WriteAllBytes(Path.Combine(dir, "mini.png"), new Texture2D(2, 2, TextureFormat.RGB24, false).EncodeToPNG());
            string url = "file://" + dir + "/";
            return new { imageURL = url + "full.png", miniImageURL = url + "mini.png", appURL = "market://" + a.bundle, bundleID = a.bundle, priority = a.priority };
        });
        Server(new { crossPromoJSON = Newtonsoft.Json.JsonConvert.SerializeObject(new { crossPromoDataArray = list }) });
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

    public static int Today
    {
        get { return DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear; }
    }
}
