using System;
using UnityEngine;
using UnityEngine.Events;

namespace BI.Save
{
    /// <summary>
    /// Holds the cloud data (progress shared between devices) and the local data (settings of this
    /// device). The local service keeps both; the cloud service keeps the cloud data. Nothing is
    /// written to the cloud before the cloud copy has been loaded and merged, so a stale device
    /// never overwrites newer progress. Every sync raises OnChange.
    /// </summary>
    public abstract class BasePlayerSave<TCloud, TLocal> : MonoBehaviour
        where TCloud : BaseSaveData, new()
        where TLocal : BaseSaveData, new()
    {
        [Serializable]
        private class LocalCopy
        {
            public string cloud;
            public string local;
        }

        public UnityAction OnChange;
        public UnityAction OnNewerSave;

        private ISaveService cloudService;
        private ISaveService localService;
        private bool cloudLoaded;

        public TCloud cloudSaveData { get; } = new TCloud();
        public TLocal localSaveData { get; } = new TLocal();

        public void Initialize(ISaveService cloud, ISaveService local)
        {
            cloudService = cloud;
            localService = local;
            if (localService != null)
            {
                localService.Load(OnLocalLoaded);
            }
            if (cloudService != null)
            {
                cloudService.Load(OnCloudLoaded);
            }
        }

        protected void SyncCloud()
        {
            SaveLocal();
            if (cloudLoaded)
            {
                cloudService.Save(JsonUtility.ToJson(cloudSaveData));
            }
            RaiseChange();
        }

        protected void SyncLocal()
        {
            SaveLocal();
            RaiseChange();
        }

        private void OnLocalLoaded(string json)
        {
            var copy = string.IsNullOrEmpty(json) ? null : JsonUtility.FromJson<LocalCopy>(json);
            if (copy == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(copy.cloud))
            {
                JsonUtility.FromJsonOverwrite(copy.cloud, cloudSaveData);
            }
            if (!string.IsNullOrEmpty(copy.local))
            {
                JsonUtility.FromJsonOverwrite(copy.local, localSaveData);
            }
            RaiseChange();
        }

        // May come more than once (for example again after a later sign-in).
        private void OnCloudLoaded(string json)
        {
            cloudLoaded = true;
            var remote = string.IsNullOrEmpty(json) ? null : JsonUtility.FromJson<TCloud>(json);
            string before = JsonUtility.ToJson(cloudSaveData);
            bool newer = remote != null && cloudSaveData.Merge(remote);
            string after = JsonUtility.ToJson(cloudSaveData);

            if (remote == null || after != JsonUtility.ToJson(remote))
            {
                cloudService.Save(after);
            }
            if (after != before)
            {
                SaveLocal();
                RaiseChange();
            }
            if (newer && OnNewerSave != null)
            {
                OnNewerSave();
            }
        }

        private void SaveLocal()
        {
            if (localService != null)
            {
                localService.Save(JsonUtility.ToJson(new LocalCopy { cloud = JsonUtility.ToJson(cloudSaveData), local = JsonUtility.ToJson(localSaveData) }));
            }
        }

        private void RaiseChange()
        {
            if (OnChange != null)
            {
                OnChange();
            }
        }
    }
}
