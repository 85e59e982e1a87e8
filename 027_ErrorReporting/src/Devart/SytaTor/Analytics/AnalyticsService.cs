using System;
using System.Configuration;
using Devart.Common.Analytics;
using ErrorReporting;

namespace Devart.SytaTor.Analytics
{
    /// <summary>
    /// Sends usage events through the Segment client, each with its data as properties. Load
    /// identifies the user, with the startup data as traits; nothing is sent while Enabled is false.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        private readonly IAnalyticsTracker _tracker = new SegmentAnalyticsClient();
        private string _userId;

        public bool Enabled { get; set; } = true;

        public void Load(IAnalyticsStartupDataSource startupData)
        {
            _userId = Environment.UserName;
            _tracker.Identify(ConfigurationManager.AppSettings["AnalyticsWriteKey"] ?? string.Empty, _userId,
                new ContextBuilder(startupData?.GetData()).ToDictionary());
        }

        public void Track(string eventName, object data)
        {
            Send(eventName, new ContextBuilder(data));
        }

        public void TrackFeature(string feature)
        {
            Track(feature, null);
        }

        /// <summary>
        /// The error report: the exception serialized with its inner ones, and the data as JSON.
        /// </summary>
        public void TrackException(Exception exception, object data = null)
        {
            Send("Exception", new ContextBuilder(exception, data, true));
        }

        private void Send(string eventName, ContextBuilder context)
        {
            if (!Enabled)
                return;
            _tracker.Track(_userId, eventName, context.ToDictionary());
            _tracker.Flush();
        }
    }
}
