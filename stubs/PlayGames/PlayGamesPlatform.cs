// Stand-in for Play Games Services: sign-in (fails while the host sets offline), leaderboards
// (printed) and saved games (a file per save name under persistentDataPath/savedgames).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool offline;
        private static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static bool isAuthenticated { get; private set; }

        public static void Authenticate(Action<bool> done)
        {
            if (offline)
            {
                Debug.Log("[PlayGames] sign-in failed: no connection");
                done?.Invoke(false);
                return;
            }
            isAuthenticated = true;
            Debug.Log("[PlayGames] signed in");
            done?.Invoke(true);
        }

        public static void SignOut()
        {
            isAuthenticated = false;
            Debug.Log("[PlayGames] signed out");
        }

        /// <summary>
        /// Kept only in memory, the highest per leaderboard; nothing reaches Play Games.
        /// </summary>
        public static void ReportScore(long score, string leaderboardId, Action<bool> done)
        {
            bool ok = isAuthenticated && !offline;
            if (ok && (!best.TryGetValue(leaderboardId, out long b) || score > b))
            {
                best[leaderboardId] = score;
            }
            Debug.Log("[PlayGames] score " + score + " for " + leaderboardId + (ok ? " reported" : " not reported: not signed in or offline"));
            done?.Invoke(ok);
        }

        /// <summary>
        /// Prints the kept best scores instead of opening the Play Games leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            if (!isAuthenticated)
            {
                Debug.Log("[PlayGames] leaderboards need sign-in");
                return;
            }
            Debug.Log("[PlayGames] leaderboards UI:" + (best.Count == 0 ? " no scores" : ""));
            foreach (var p in best)
            {
                Debug.Log("[PlayGames]   " + p.Key + ": " + p.Value);
            }
        }

        private static string SavePath(string name)
        {
            return Path.Combine(Application.persistentDataPath, "savedgames", name + ".sav");
        }

        // done(false, null) when not signed in or offline; done(true, null) when nothing is saved.
        public static void ReadSavedGame(string name, Action<bool, byte[]> done)
        {
            if (!isAuthenticated || offline)
            {
                done(false, null);
                return;
            }
            string path = SavePath(name);
            done(true, File.Exists(path) ? File.ReadAllBytes(path) : null);
        }

        /// <summary>
        /// A save is a local file replaced whole on each write; Play Games keeps saved games as
        /// snapshots in the player's cloud storage.
        /// </summary>
        public static void WriteSavedGame(string name, byte[] data, Action<bool> done)
        {
            bool ok = isAuthenticated && !offline;
            if (ok)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SavePath(name)));
                File.WriteAllBytes(SavePath(name), data);
                Debug.Log("[PlayGames] saved game " + name + " written (" + data.Length + " bytes)");
            }
            done?.Invoke(ok);
        }

        internal static void Reset()
        {
            offline = false;
            isAuthenticated = false;
            best.Clear();
        }
    }
}
