// Stands in for Segment's Analytics.NET (not served here): the client's configuration. The host that
// batches go to is the "AnalyticsHost" application setting, which points at this machine.
using System.Configuration;

namespace Segment
{
    public class Config
    {
        public Config()
        {
            Host = ConfigurationManager.AppSettings["AnalyticsHost"] ?? "http://127.0.0.1:5870";
        }

        public string Host { get; }
    }
}
