// Stands in for Segment's Analytics.NET (not served here): one queued action, in the JSON of a batch.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Segment.Model
{
    /// <summary>
    /// One class serves both action kinds through its type string. In Analytics.NET, BaseAction is
    /// abstract and Identify and Track derive from it.
    /// </summary>
    public class BaseAction
    {
        public BaseAction(string type, string userId)
        {
            Type = type;
            UserId = userId;
        }

        [JsonProperty("type")]
        public string Type { get; }

        [JsonProperty("userId")]
        public string UserId { get; }

        [JsonProperty("messageId")]
        public string MessageId { get; } = Guid.NewGuid().ToString();

        [JsonProperty("timestamp")]
        public DateTime Timestamp { get; } = DateTime.UtcNow;

        [JsonProperty("event", NullValueHandling = NullValueHandling.Ignore)]
        public string Event { get; set; }

        [JsonProperty("traits", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, object> Traits { get; set; }

        [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, object> Properties { get; set; }
    }
}
