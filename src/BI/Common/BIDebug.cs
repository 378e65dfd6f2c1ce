namespace BI.Common
{
    /// <summary>
    /// The studio's log calls, written to UnityEngine.Debug.
    /// </summary>
    public static class BIDebug
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(string message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
