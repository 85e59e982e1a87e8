/*
 * Declares what the error reporting needs from analytics: identifying a user, tracking named
 * events with properties, and flushing either synchronously or asynchronously; trackers are
 * disposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ErrorReporting
{
    internal interface IAnalyticsTracker : IDisposable
    {
        void Identify(string token, string email, Dictionary<string, object> properties);

        void Track(string userId, string eventName, Dictionary<string, object> properties);

        void Flush();

        Task FlushAsync();
    }
}
