using System;
using Firebase.Analytics;

namespace BI.Analytics
{
    /// <summary>
    /// Reports events and user properties to Firebase Analytics.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        public void ReportEvent(string name)
        {
            FirebaseAnalytics.LogEvent(name);
        }

        public void ReportEvent(string name, string parameter, string value)
        {
            FirebaseAnalytics.LogEvent(name, new Parameter(parameter, value));
        }

        public void ReportEvent(string name, string parameter, int value)
        {
            FirebaseAnalytics.LogEvent(name, new Parameter(parameter, value));
        }

        public void ReportEvent(string name, params AnalyticsParameter[] parameters)
        {
            FirebaseAnalytics.LogEvent(name, Array.ConvertAll(parameters, p => new Parameter(p.name, p.value)));
        }

        public void SetUserProperty(string name, string value)
        {
            FirebaseAnalytics.SetUserProperty(name, value);
        }
    }
}
