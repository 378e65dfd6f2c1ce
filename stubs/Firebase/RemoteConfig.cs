// Stand-in for Firebase Remote Config: the "server" is remote_config.json (an object of key/value
// strings) in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// Has no DefaultValue, unlike Firebase, whose values from SetDefaults report that source; this
    /// stub has no defaults, so a missing key gives an empty StaticValue.
    /// </summary>
    public enum ValueSource { StaticValue, RemoteValue }

    public class ConfigValue
    {
        private readonly string value;

        internal ConfigValue(string value, ValueSource source)
        {
            this.value = value;
            Source = source;
        }

        public ValueSource Source { get; }
        public string StringValue => value;
        public long LongValue => value.Length == 0 ? 0 : long.Parse(value, CultureInfo.InvariantCulture);
        public double DoubleValue => value.Length == 0 ? 0 : double.Parse(value, CultureInfo.InvariantCulture);

        public bool BooleanValue
        {
            get
            {
                switch (value.ToLowerInvariant())
                {
                    case "1": case "true": case "t": case "yes": case "y": case "on": return true;
                    case "": case "0": case "false": case "f": case "no": case "n": case "off": return false;
                }
                throw new FormatException("Not a boolean: " + value);
            }
        }
    }

    public static class FirebaseRemoteConfig
    {
        public const string ServerFile = "remote_config.json";
        private static Dictionary<string, string> fetched;
        private static Dictionary<string, string> active = new Dictionary<string, string>();

        /// <summary>
        /// Reads the file at once and returns a completed or faulted task; Firebase fetches from
        /// its servers in the background.
        /// </summary>
        public static Task FetchAsync()
        {
            string path = Path.Combine(Application.persistentDataPath, ServerFile);
            try
            {
                if (!File.Exists(path))
                {
                    throw new IOException("no server data at " + path);
                }
                fetched = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                Debug.Log("[RemoteConfig] fetch failed: " + e.Message);
                return Task.FromException(e);
            }
        }

        // Makes the last fetch current; true when that changed any value.
        public static bool ActivateFetched()
        {
            if (fetched == null)
            {
                return false;
            }
            bool changed = fetched.Count != active.Count || fetched.Any(p => !active.TryGetValue(p.Key, out var v) || v != p.Value);
            active = fetched;
            fetched = null;
            return changed;
        }

        public static ConfigValue GetValue(string key)
        {
            return active.TryGetValue(key, out var v) && v != null ? new ConfigValue(v, ValueSource.RemoteValue) : new ConfigValue("", ValueSource.StaticValue);
        }

        internal static void Reset()
        {
            fetched = null;
            active = new Dictionary<string, string>();
        }
    }
}
