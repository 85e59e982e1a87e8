using System;
using System.Collections.Generic;

namespace Devart.Shell
{
    /// <summary>
    /// An event with one payload: Publish calls each subscriber in the order they subscribed.
    /// </summary>
    public class CompositeEvent<TPayload>
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (subscribers)
            {
                subscribers.Add(action);
            }
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (subscribers)
            {
                subscribers.Remove(action);
            }
        }

        /// <summary>
        /// Calls the subscribers of the moment; one that subscribes or leaves meanwhile changes
        /// only the next publishing.
        /// </summary>
        public void Publish(TPayload payload)
        {
            Action<TPayload>[] actions;
            lock (subscribers)
            {
                actions = subscribers.ToArray();
            }
            foreach (Action<TPayload> action in actions)
            {
                action(payload);
            }
        }
    }
}
