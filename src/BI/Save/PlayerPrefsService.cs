/*
 * Stores one string in PlayerPrefs under a fixed key and answers Load at once.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BI.Save
{
    /// <summary>
    /// Keeps the data as one PlayerPrefs string under key.
    /// </summary>
    public class PlayerPrefsService : ISaveService
    {
        private readonly string key;

        public PlayerPrefsService(string key)
        {
            this.key = key;
        }

        public void Load(UnityAction<string> loaded)
        {
            // HasKey tells a missing save, answered as null, from a saved empty string.
            loaded(PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null);
        }

        public void Save(string data)
        {
            PlayerPrefs.SetString(key, data);
            // Writes to disk now rather than on quit.
            PlayerPrefs.Save();
        }
    }
}
