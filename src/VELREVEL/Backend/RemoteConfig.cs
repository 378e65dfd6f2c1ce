using Firebase.RemoteConfig;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace VELREVEL.Backend
{
    /// <summary>
    /// Wraps Firebase Remote Config so that after the first exception every call stops touching
    /// Firebase and getters return the caller's default.
    /// </summary>
    public static class RemoteConfig
    {
        /// <summary>
        /// Используется, если RemoteConfig не доступен (кидает ошибку).
        /// </summary>
        private static bool remoteConfigError = false;

        /// <summary>
        /// Called when new values are activated.
        /// </summary>
        public static UnityAction OnChange = null;

        /// <summary>
        /// Метод используется для получения новых параметров с сервера.
        /// </summary>
        public static void Fetch()
        {
            // Once an error has been recorded, fetching is skipped for the rest of the session;
            // nothing resets the flag.
            if (!remoteConfigError)
            {
                try
                {
                    // The returned task is not awaited, so only exceptions thrown synchronously
                    // reach this catch; later failures go unlogged.
                    FirebaseRemoteConfig.FetchAsync();
                    Debug.Log("[VELREVEL.RemoteConfig] Fetch()");
                }
                catch (Exception e)
                {
                    Debug.LogError("[VELREVEL.RemoteConfig] RemoteConfig error: " + e.Message);
                    remoteConfigError = true;
                }
            }
        }

        /// <summary>
        /// Метод используется для активации полученных параметров.
        /// </summary>
        public static void ActivateFetched()
        {
            if (!remoteConfigError)
            {
                try
                {
                    var result = FirebaseRemoteConfig.ActivateFetched();
                    Debug.Log("[VELREVEL.RemoteConfig] ActivateFetched()");

                    // Listeners run only when activation actually applied new values. A listener's
                    // error is only logged: it is no remote config error.
                    if (result && OnChange != null)
                    {
                        try
                        {
                            OnChange();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("[VELREVEL.RemoteConfig] OnChange listener error: " + e.Message);
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("[VELREVEL.RemoteConfig] RemoteConfig error: " + e.Message);
                    remoteConfigError = true;
                }
            }
        }

        /// <summary>
        /// Get boolean value from remote config.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">Default RC value - used if fetch failed.</param>
        /// <returns>Current RC value.</returns>
        public static bool GetBool(string key, bool defaultValue = false)
        {
            if (!remoteConfigError)
            {
                try
                {
                    ConfigValue value = FirebaseRemoteConfig.GetValue(key);
                    // A static-source value means the key came neither from the server nor from
                    // Firebase defaults, so the caller's default wins over the library's zero or
                    // false.
                    if (value.Source == ValueSource.StaticValue)
                    {
                        return defaultValue;
                    }
                    return value.BooleanValue;
                }
                catch (Exception e)
                {
                    Debug.LogError("[VELREVEL.RemoteConfig] RemoteConfig error: " + e.Message);
                    // A failed read also disables all later reads, and this call still returns the
                    // default below.
                    remoteConfigError = true;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Get int value from remote config.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">Default RC value - used if fetch failed.</param>
        /// <returns>Current RC value.</returns>
        public static int GetInt(string key, int defaultValue = 0)
        {
            // Narrowing cast: a remote value outside int range wraps instead of failing, e.g.
            // 4294967297 becomes 1.
            return (int)GetLong(key, defaultValue);
        }

        /// <summary>
        /// Get long value from remote config.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">Default RC value - used if fetch failed.</param>
        /// <returns>Current RC value.</returns>
        public static long GetLong(string key, long defaultValue = 0L)
        {
            if (!remoteConfigError)
            {
                try
                {
                    ConfigValue value = FirebaseRemoteConfig.GetValue(key);
                    if (value.Source == ValueSource.StaticValue)
                    {
                        return defaultValue;
                    }
                    return value.LongValue;
                }
                catch (Exception e)
                {
                    Debug.LogError("[VELREVEL.RemoteConfig] RemoteConfig error: " + e.Message);
                    remoteConfigError = true;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Get string value from remote config.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">Default RC value - used if fetch failed or RC value is empty.</param>
        /// <returns>Current RC value.</returns>
        public static string GetString(string key, string defaultValue = "")
        {
            if (!remoteConfigError)
            {
                try
                {
                    ConfigValue value = FirebaseRemoteConfig.GetValue(key);
                    if (value.Source == ValueSource.StaticValue)
                    {
                        return defaultValue;
                    }
                    // An empty remote string is returned as is; only a static source falls back to
                    // the default.
                    return value.StringValue;
                }
                catch (Exception e)
                {
                    Debug.LogError("[VELREVEL.RemoteConfig] RemoteConfig error: " + e.Message);
                    remoteConfigError = true;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Get float value from remote config.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">Default RC value - used if fetch failed or RC value is empty.</param>
        /// <returns>Current RC value.</returns>
        public static float GetFloat(string key, float defaultValue = 0)
        {
            // Narrowing to float can lose precision on large or many-digit remote values.
            return (float)GetDouble(key, defaultValue);
        }

        /// <summary>
        /// Get double value from remote config.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">Default RC value - used if fetch failed or RC value is empty.</param>
        /// <returns>Current RC value.</returns>
        public static double GetDouble(string key, double defaultValue = 0)
        {
            if (!remoteConfigError)
            {
                try
                {
                    ConfigValue value = FirebaseRemoteConfig.GetValue(key);
                    if (value.Source == ValueSource.StaticValue)
                    {
                        return defaultValue;
                    }
                    return value.DoubleValue;
                }
                catch (Exception e)
                {
                    Debug.LogError("[VELREVEL.RemoteConfig] RemoteConfig error: " + e.Message);
                    remoteConfigError = true;
                }
            }

            return defaultValue;
        }
    }
}
