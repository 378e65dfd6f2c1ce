using UnityEngine.Events;

namespace BI.Save
{
    /// <summary>
    /// A store for one string: Load answers null when nothing is saved or loading fails.
    /// </summary>
    public interface ISaveService
    {
        void Load(UnityAction<string> loaded);
        void Save(string data);
    }
}
