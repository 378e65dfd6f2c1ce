using UnityEngine;

namespace VELREVEL
{
    /// <summary>
    /// A scene component reached through the static instance, found on first use (and again
    /// once the cached one has been destroyed). Subclasses keep their own Awake/OnEnable.
    /// </summary>
    public abstract class ProtectedSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T cached;

        protected static T instance
        {
            get
            {
                if (cached == null)
                {
                    cached = FindObjectOfType<T>();
                }
                return cached;
            }
        }
    }
}
