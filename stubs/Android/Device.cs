// Stand-in for the Android device: its installed packages (set by the host) and its share sheet,
// which prints the file it is handed.
using System.Collections.Generic;
using UnityEngine;

namespace Android
{
    public static class Device
    {
        public static readonly List<string> installedPackages = new List<string>();

        public static void Share(string path)
        {
            Debug.Log("[Device] share sheet: " + path);
        }

        internal static void Reset()
        {
            installedPackages.Clear();
        }
    }
}
