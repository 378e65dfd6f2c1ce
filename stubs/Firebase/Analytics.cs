// Stand-in for Firebase Analytics: each event and user property is printed on one line.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string name;
        public readonly object value;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public Parameter(string name, long value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Only prints the event; Firebase Analytics queues it and uploads it to its servers.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[Analytics] event " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));
        }

        public static void SetUserProperty(string name, string value)
        {
            Debug.Log("[Analytics] user property " + name + "=" + value);
        }
    }
}
