using System;

namespace BI.Save
{
    [Serializable]
    public abstract class BaseSaveData
    {
        /// <summary>
        /// Merges data into this object; true when data brought newer progress.
        /// </summary>
        public abstract bool Merge(BaseSaveData data);
    }
}
