// Stands in for Segment's Analytics.NET (not served here): a client that queues identify and track
// actions and posts them as one JSON batch to {Config.Host}/v1/batch when flushed or disposed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Segment.Model;

namespace Segment
{
    public class Client : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly List<BaseAction> _queue = new List<BaseAction>();

        public Client(string writeKey) : this(writeKey, new Config())
        {
        }

        public Client(string writeKey, Config config)
        {
            WriteKey = writeKey;
            Config = config;
        }

        public string WriteKey { get; }

        public Config Config { get; }

        public void Identify(string userId, IDictionary<string, object> traits)
        {
            Enqueue(new BaseAction("identify", userId) { Traits = traits });
        }

        public void Track(string userId, string eventName, IDictionary<string, object> properties)
        {
            Enqueue(new BaseAction("track", userId) { Event = eventName, Properties = properties });
        }

        public void Flush()
        {
            FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends what is queued; a batch the host does not take, or not in time, is dropped.
        /// </summary>
        public async Task FlushAsync()
        {
            List<BaseAction> batch;
            lock (_queue)
            {
                if (_queue.Count == 0)
                    return;
                batch = new List<BaseAction>(_queue);
                _queue.Clear();
            }
            var request = new HttpRequestMessage(HttpMethod.Post, Config.Host.TrimEnd('/') + "/v1/batch")
            {
                Content = new StringContent(JsonConvert.SerializeObject(new { batch, sentAt = DateTime.UtcNow }), Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(WriteKey + ":")));
            try
            {
                (await Http.SendAsync(request).ConfigureAwait(false)).Dispose();
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
            }
        }

        public void Dispose()
        {
            Flush();
        }

        /// <summary>
        /// Actions wait here until Flush or Dispose. Unlike Analytics.NET, which also flushes on
        /// its own by queue size and interval and retries a failed post, nothing is sent in the
        /// background or sent again.
        /// </summary>
        private void Enqueue(BaseAction action)
        {
            lock (_queue)
                _queue.Add(action);
        }
    }
}
