/*
 * Hands out one shared instance per event type, made on its first request; the lock keeps
 * concurrent first requests from making two.
 */
using System;
using System.Collections.Generic;

namespace Devart.Shell
{
    /// <summary>
    /// Makes each event on its first request and keeps it.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        public T GetEvent<T>() where T : new()
        {
            lock (events)
            {
                // Later calls return the stored instance.
                if (!events.TryGetValue(typeof(T), out object value))
                {
                    value = new T();
                    events.Add(typeof(T), value);
                }
                return (T)value;
            }
        }
    }
}
