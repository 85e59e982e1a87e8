using Devart.SytaTor.Analytics;

namespace SetupUtils
{
    public partial class SetupUtils
    {
        static partial void TrackInstallEvent(string installEvent, string provider, string product, string edition, string version)
        {
            Log("TrackInstallEvent");
            var analyticsService = new AnalyticsService();
            analyticsService.Load(null);
            analyticsService.Track(installEvent, new
            {
                Provider = provider,
                Product = product,
                Edition = edition,
                Version = version
            });
        }
    }
}
