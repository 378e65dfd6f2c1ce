namespace BI.Analytics
{
    public class AnalyticsParameter
    {
        public string name;
        public string value;

        public AnalyticsParameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
