namespace BI.Util
{
    public static class UnityObjectUtils
    {
        /// <summary>
        /// True for a Unity object that has been destroyed (it equals null but is still a reference).
        /// </summary>
        public static bool IsDestroyed(object o)
        {
            return o is UnityEngine.Object u && u == null;
        }
    }
}
