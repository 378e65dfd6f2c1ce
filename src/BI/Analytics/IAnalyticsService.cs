namespace BI.Analytics
{
    public interface IAnalyticsService
    {
        void ReportEvent(string name);
        void ReportEvent(string name, string parameter, string value);
        void ReportEvent(string name, string parameter, int value);
        void ReportEvent(string name, params AnalyticsParameter[] parameters);
        void SetUserProperty(string name, string value);
    }
}
