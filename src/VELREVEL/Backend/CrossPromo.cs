/*
 * Picks one cross-promotion entry from a JSON list held in remote config, loads its images and
 * exposes it once they are ready. Refresh runs from Initialize and on each RemoteConfig.OnChange:
 * it parses the list and sends every bundle ID through ShowAvailabilityRequest, and the listener
 * answers by calling SetAvailable with the IDs that may be shown. SetAvailable picks an entry at
 * random among those IDs. It then loads the entry's main image, and its mini image when mini is
 * enabled, either from a file cache flagged in PlayerPrefs or by download. The pick waits in
 * randomedData until every needed sprite is set, then moves to dataInUse and isReady turns true.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

namespace VELREVEL.Backend
{
    /// <summary>
    /// Wrapper so JsonUtility can parse the list: the JSON must be an object with a
    /// crossPromoDataArray field, because JsonUtility cannot read a bare top-level array.
    /// </summary>
    [Serializable]
    public class RemoteCrossPromoData<T>
    {
        public T[] crossPromoDataArray;
    }

    /// <summary>
    /// One promo entry as read from JSON; the two Sprite fields are filled later by SetupSprite
    /// once the images load.
    /// </summary>
    [Serializable]
    public class RemoteSingleCrossPromoData
    {
        public string imageURL;
        public string miniImageURL;
        public string appURL;
        public string bundleID;
        /// <summary>
        /// Passed to the randomizer along with the entry in SetupRandomizerAndRandom.
        /// </summary>
        public float priority;

        public Sprite sprite;
        public Sprite miniSprite;
    }

    /// <summary>
    /// Abstract, so a concrete subclass names the entry type; the static members read the state of
    /// the singleton instance.
    /// </summary>
    public abstract class CrossPromo<T> : ProtectedSingleton<CrossPromo<T>> where T: RemoteSingleCrossPromoData, new()
    {               
        #region Public events

        /// <summary>
        /// A listener must answer by calling SetAvailable; with no listener, Refresh stops after
        /// logging and no entry is ever picked.
        /// </summary>
        public static UnityAction<List<string>> ShowAvailabilityRequest;

        #endregion        
             	
        #region Private Members            
        
        /// <summary>
        /// Set true only in SetupSprite when a pick is complete, and false only when remote config
        /// disables the promo; while a later pick loads it stays true and the previous entry is
        /// still served.
        /// </summary>
        bool mIsReady = false;            
        bool crossPromoMiniEnabled;                        
                
        RemoteCrossPromoData<T> downloadedData;        
        /// <summary>
        /// The pick whose images are still loading; null when nothing is pending.
        /// </summary>
        T randomedData;
        /// <summary>
        /// The entry served through data and currentData; replaced only when a new pick has all its
        /// sprites.
        /// </summary>
        T dataInUse;

        ModularRandomizer<T> promoRandomizer;

        #endregion

        #region Inspector

        /// <summary>
        /// Remote config keys; both flags default to true when the key is missing.
        /// </summary>
        [SerializeField] string enabledKey        = "crossPromo_enabled";
        [SerializeField] string enabledMiniKey    = "crossPromoMini_enabled";
        [SerializeField] string crossPromoJSON    = "crossPromoJSON";  

        #endregion

        #region Properties

        public bool isReady { get { return mIsReady; } }

        public T data { get { return dataInUse; } }

        public static bool isDataReady { get { return instance.isReady; } }

        public static bool isCrossPromoMiniEnabled { get { return instance.crossPromoMiniEnabled; } }

        public static T currentData { get { return instance.data; } }

        #endregion
        
        #region Unity Callbacks

        protected CrossPromo() { }

        void OnEnable()
        {
            // Every remote config change re-runs the whole parse, request and pick sequence.
            RemoteConfig.OnChange += Refresh;
        }

        void OnDisable()
        {
            RemoteConfig.OnChange -= Refresh;
        }

        #endregion

        static string RemoveSpecialCharacters(string str) {
            // Removes every character that is not a letter, digit or underscore, so bundle ID plus
            // URL can serve as both a file name and a PlayerPrefs key; for example "a.b" +
            // "c/d.png" gives "abcdpng".
            Regex rgx = new Regex("[^\\w\\d]");
            return rgx.Replace(str, string.Empty);
        }

        public static void Initialize()
        {
            instance.Refresh();
        }

        void Refresh()
        {                        
            // Both flags are read on every refresh, so the mini flag is updated even when the
            // promo is disabled.
            bool willEnabled = RemoteConfig.GetBool(enabledKey, true);
            crossPromoMiniEnabled = RemoteConfig.GetBool(enabledMiniKey, true);

            if (willEnabled)
            {
                string crossPromoJson = RemoteConfig.GetString(crossPromoJSON, string.Empty);

                // If parsing yields null, nothing changes: the served entry and isReady stay as
                // they were.
                downloadedData = JsonUtility.FromJson<RemoteCrossPromoData<T>>(crossPromoJson);

                if (downloadedData == null)
                {                    
                    Debug.Log("[VELREVEL.Backend] No cross promo available remotely or not yet downloaded. Aborting.");
                    return;
                } else
                {
                    PrepareAndSendRequestForAvailablePromo();
                }
            }
            else
            {
                // Disabling clears both the pending pick and the served entry and sets isReady to
                // false.
                randomedData = null;
                dataInUse = null;
                mIsReady = false;
            }             
        }

        void PrepareAndSendRequestForAvailablePromo()
        {
            List<string> availableForShow = new List<string>();

            // Every entry's bundle ID is offered, duplicates included; the listener decides which
            // ones may be shown.
            foreach (T data in downloadedData.crossPromoDataArray)
            {
                availableForShow.Add(data.bundleID);
            }

            if (ShowAvailabilityRequest != null)
            {
                ShowAvailabilityRequest.Invoke(availableForShow);
            }
            else
            {
                Debug.Log("[VELREVEL.Backend] There is noone to listen to request! Aborting cross promo initialization");
            }
        }

        public static void SetAvailable(List<string> availableForShow)
        {
            instance.SetupRandomizerAndRandom(availableForShow);
            instance.Setup();
        }

        void SetupRandomizerAndRandom(List<string> availableforShow)
        {
            // A new randomizer is built on each call, so only entries from the latest availability
            // list can be picked.
            promoRandomizer = new ModularRandomizer<T>();

            foreach (T data in downloadedData.crossPromoDataArray)
            {
                // Matching uses List.Contains, so it is exact and case-sensitive.
                if (availableforShow.Contains(data.bundleID))
                {                    
                    promoRandomizer.Add(data, 2, data.priority, 0, true);
                }
            }            

            if (promoRandomizer.IsEmpty())
            {
                Debug.Log("[VELREVEL.Backend] No cross promo available at this time");
                // An earlier pick still pending is no longer allowed: it is dropped with its
                // downloads, so Setup has nothing to act on.
                StopAllCoroutines();
                RejectNewData();
                return;
            }

            promoRandomizer.Initialize();
            randomedData = promoRandomizer.GetRandom();                     

            Debug.Log("[VELREVEL.Backend] Cross Promo succesfully randomed.");
        }

        void Setup()
        {
            // With nothing picked, for example after the empty case above, the served entry stays
            // in place.
            if (randomedData == null)
                return;

            // An entry without an appURL is never loaded, so it never replaces the served entry.
            if (string.IsNullOrEmpty(randomedData.appURL))
                return;

            // Skips reloading when the new pick uses the same images as the one in use; the mini
            // image is ignored when mini is disabled. Downloads for an earlier pick are stopped so
            // their late results cannot land on this one.
            if (dataInUse != null)
            {
                if (dataInUse.imageURL == randomedData.imageURL)
                {
                    if ((dataInUse.miniImageURL == randomedData.miniImageURL) || !crossPromoMiniEnabled)
                    {
                        StopAllCoroutines();
                        return;
                    }
                }
            }

            TryDownload();
        }
        
        /// <summary>
        /// Loads each needed image from the cache when its PlayerPrefs flag is 1 and the file
        /// exists; otherwise it starts a download coroutine. Cached images reach SetupSprite
        /// immediately, and downloads reach it when they finish.
        /// </summary>
        void TryDownload()
        {
            // Records whether the main download was started here, so the mini branch does not stop
            // it with StopAllCoroutines.
            bool startedPrimary = false;

            if (IsCrossPromoSaved(RemoveSpecialCharacters(randomedData.bundleID + randomedData.imageURL)))
            {
                Texture2D texture = Load(RemoveSpecialCharacters(randomedData.bundleID + randomedData.imageURL));

                // The flag is set but the file is missing: the flag is cleared and the image is
                // fetched again.
                if (texture == null)
                {
                    Debug.Log("[VELREVEL.Backend] Unable to open cross promo image. Downloading...");

                    SetCrossPromoSavedNoMore(RemoveSpecialCharacters(randomedData.bundleID + randomedData.imageURL));
                    StopAllCoroutines();
                    StartCoroutine(DownloadAndCacheImages(randomedData.imageURL, randomedData.bundleID, false));
                    startedPrimary = true;
                }
                else {
                    // With mini disabled, this call completes the pick immediately.
                    SetupSprite(TextureToSprite(texture), false);
                }
            }
            else
            {
                StopAllCoroutines();
                StartCoroutine(DownloadAndCacheImages(randomedData.imageURL, randomedData.bundleID, false));
                startedPrimary = true;
            }

            if (crossPromoMiniEnabled)
            {
                if (IsCrossPromoSaved(RemoveSpecialCharacters(randomedData.bundleID + randomedData.miniImageURL)))
                {
                    Texture2D texture = Load(RemoveSpecialCharacters(randomedData.bundleID + randomedData.miniImageURL));
                    if (texture == null)
                    {
                        Debug.Log("[VELREVEL.Backend] Unable to open cross promo image. Downloading...");

                        SetCrossPromoSavedNoMore(RemoveSpecialCharacters(randomedData.bundleID + randomedData.miniImageURL));
                        if (!startedPrimary)
                        {
                            StopAllCoroutines();
                        }
                        StartCoroutine(DownloadAndCacheImages(randomedData.miniImageURL, randomedData.bundleID, true));
                    }
                    else {
                        SetupSprite(TextureToSprite(texture), true);
                    }
                }
                else
                {
                    if (!startedPrimary)
                    {
                        StopAllCoroutines();
                    }
                    StartCoroutine(DownloadAndCacheImages(randomedData.miniImageURL, randomedData.bundleID, true));
                }
            }
        }

        /// <summary>
        /// Called once per image. The pick is promoted when the main sprite is set and either the
        /// mini sprite is set or mini is disabled, so whichever image arrives last completes it.
        /// For example, with mini enabled, a cached main sprite alone leaves isReady unchanged
        /// until the mini download calls back.
        /// </summary>
        void SetupSprite(Sprite sprite, bool mini)
        {            
            Debug.Log("[VELREVEL.Backend] Cross promo data downloaded (mini : " + mini + ")");          

            if (!mini)
            {
                randomedData.sprite = sprite;
            }
            else
            {
                randomedData.miniSprite = sprite;
            }

            if (randomedData.sprite != null)
            {
                if ((randomedData.miniSprite != null) || !crossPromoMiniEnabled)
                {
                    Debug.Log("[VELREVEL.Backend] Cross promo data READY");

                    dataInUse = randomedData;
                    randomedData = null;

                    mIsReady = true;
                }
            }
        }

        /// <summary>
        /// Drops only the pending pick; the served entry and isReady are kept.
        /// </summary>
        void RejectNewData()
        {
            randomedData = null;
        }

        /// <summary>
        /// Polls the request once per frame. On success the image is saved to disk, flagged in
        /// PlayerPrefs and passed to SetupSprite. On a request error nothing is set, so the pick
        /// stays pending and is not promoted.
        /// </summary>
        IEnumerator DownloadAndCacheImages(string url, string bundleID, bool mini)
        {         
            if (!string.IsNullOrEmpty(url))
            {
                Debug.Log("[VELREVEL.Backend] Downloading cross promo image.");

                WWW www = new WWW(url);
                while (!www.isDone)
                {
                    yield return null;
                }

                Texture2D texture = null;

                if (string.IsNullOrEmpty(www.error))                
                {
                    // LoadImageIntoTexture replaces the 4x4 size with the size of the downloaded
                    // image.
                    texture = new Texture2D(4, 4, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture(texture);
                    texture.filterMode = FilterMode.Bilinear;
                    // Uses the same bundle ID plus URL key that TryDownload checks, so the next
                    // pick of this entry loads from disk.
                    SaveTexture(texture, RemoveSpecialCharacters(bundleID + url));
                    SetCrossPromoSaved(RemoveSpecialCharacters(bundleID + url));
                }
                else
                {
                    Debug.LogError("[VELREVEL.Backend] URL error, aborting.");
                    yield break;
                }

                SetupSprite(TextureToSprite(texture), mini);
            }
            else
            {
                Debug.LogError("[VELREVEL.Backend] Incorrect cross promo image url: " + url);
            }
            
        }

        static Sprite TextureToSprite(Texture2D texture)
        {
            // The sprite covers the whole texture and has its pivot at the centre.
            Rect rect = new Rect(0, 0, texture.width, texture.height);
            Vector2 pivot = new Vector2(0.5f, 0.5f);

            return Sprite.Create(texture, rect, pivot);
        }

        static void SaveTexture(Texture2D texture, string fileName)
        {            
            Debug.Log("[VELREVEL.Backend] Caching cross promo image with following fileName: " + fileName + ".jpg");

            // PNG bytes are written under a .jpg name; Load opens the same name and LoadImage
            // reads the PNG data back.
            byte[] bytes = texture.EncodeToPNG();
            // FileMode.Create overwrites any earlier file stored under the same key.
            var file = File.Open(Application.persistentDataPath + "/" + fileName + ".jpg", FileMode.Create, FileAccess.Write);
            var binary = new BinaryWriter(file);
            binary.Write(bytes);
            file.Close();
        }

        /// <summary>
        /// Returns null only when the file does not exist.
        /// </summary>
        static Texture2D Load(string fileName) {
            Debug.Log("[VELREVEL.Backend] Loading cross promo image from cache with following fileName: " + fileName + ".jpg");

            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGB24, false);

            if (File.Exists(Application.persistentDataPath + "/" + fileName + ".jpg"))
            {
                var file = new FileStream(Application.persistentDataPath + "/" + fileName + ".jpg", FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[file.Length];
                file.Read(bytes, 0, (int)file.Length);
                texture.LoadImage(bytes);
                file.Close();

                texture.filterMode = FilterMode.Bilinear;

                return texture;
            }
            else
            {
                return null;
            }            
        }

        public bool IsCrossPromoSaved(string fileName)
        {
            // A key that was never set reads as 0, so an image never seen counts as not cached.
            return PlayerPrefs.GetInt(fileName, 0) == 1;
        }

        public void SetCrossPromoSaved(string fileName)
        {
            PlayerPrefs.SetInt(fileName, 1);
        }

        public void SetCrossPromoSavedNoMore(string fileName)
        {
            PlayerPrefs.SetInt(fileName, 0);
        }

    }
}
