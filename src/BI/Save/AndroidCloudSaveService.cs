using System;
using System.Security.Cryptography;
using System.Text;
using BI.Social;
using PlayGames;
using UnityEngine.Events;

namespace BI.Save
{
    /// <summary>
    /// Keeps the data in the Play Games saved game named key, signed with secret (a save whose
    /// signature does not match is not loaded). Needs sign-in: signed out, Load answers null and
    /// Save writes nothing; a Load made while signed out is answered again, with the cloud data,
    /// once sign-in succeeds.
    /// </summary>
    public class AndroidCloudSaveService : ISaveService
    {
        private readonly string key;
        private readonly byte[] secret;
        private UnityAction<string> pendingLoad;

        public AndroidCloudSaveService(string key, string secret, SocialService socialService)
        {
            this.key = key;
            this.secret = Encoding.UTF8.GetBytes(secret);
            socialService.OnAuthenticateSuccess += OnSignedIn;
        }

        public void Load(UnityAction<string> loaded)
        {
            if (!PlayGamesPlatform.isAuthenticated)
            {
                pendingLoad = loaded;
                loaded(null);
                return;
            }
            Read(loaded);
        }

        public void Save(string data)
        {
            if (PlayGamesPlatform.isAuthenticated)
            {
                PlayGamesPlatform.WriteSavedGame(key, Encoding.UTF8.GetBytes(Sign(data) + "\n" + data), null);
            }
        }

        private void OnSignedIn()
        {
            var loaded = pendingLoad;
            pendingLoad = null;
            if (loaded != null)
            {
                Read(data =>
                {
                    if (data != null)
                    {
                        loaded(data);
                    }
                });
            }
        }

        private void Read(UnityAction<string> loaded)
        {
            PlayGamesPlatform.ReadSavedGame(key, (ok, bytes) => loaded(ok ? Unpack(bytes) : null));
        }

        private string Unpack(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            string text = Encoding.UTF8.GetString(bytes);
            int cut = text.IndexOf('\n');
            return cut > 0 && text.Substring(0, cut) == Sign(text.Substring(cut + 1)) ? text.Substring(cut + 1) : null;
        }

        private string Sign(string data)
        {
            return Convert.ToHexString(HMACSHA256.HashData(secret, Encoding.UTF8.GetBytes(data)));
        }
    }
}
