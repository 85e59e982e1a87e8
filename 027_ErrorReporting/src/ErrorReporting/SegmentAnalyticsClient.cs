/*
 * Adapts the Segment Client to the tracker interface by forwarding each call straight to it.
 * Identify must run first, because it creates the Client from the token, and Track, Flush,
 * FlushAsync and Dispose all use that same instance.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Segment;

namespace ErrorReporting
{
    internal sealed class SegmentAnalyticsClient : IAnalyticsTracker
    {
        private Client _client;

        public void Identify(string token, string email, Dictionary<string, object> properties)
        {
            _client = new Client(token);
            _client.Identify(email, properties);
        }

        public void Track(string userId, string eventName, Dictionary<string, object> items)
        {
            _client.Track(userId, eventName, items);
        }

        public void Flush()
        {
            _client.Flush();
        }

        public Task FlushAsync()
        {
            return _client.FlushAsync();
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
