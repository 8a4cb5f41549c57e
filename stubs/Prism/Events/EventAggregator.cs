// Stand-in for Prism's IEventAggregator, EventAggregator, EventBase and SubscriptionToken (Prism.Events).
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>Hands out one instance of each event type.</summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Holds one instance of each event type, created on first request.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase e))
                    _events[typeof(TEventType)] = e = new TEventType();
                return (TEventType)e;
            }
        }
    }

    /// <summary>Base of the events: a list of subscribers, called in the publisher's thread.</summary>
    public abstract class EventBase
    {
        private readonly List<Delegate> _subscribers = new List<Delegate>();

        protected SubscriptionToken InternalSubscribe(Delegate subscriber)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            lock (_subscribers) _subscribers.Add(subscriber);
            return new SubscriptionToken();
        }

        /// <summary>The subscribers at the moment of publishing (a copy, so a handler may subscribe).</summary>
        protected Delegate[] Subscribers()
        {
            lock (_subscribers) return _subscribers.ToArray();
        }
    }

    /// <summary>Identifies a subscription.</summary>
    public class SubscriptionToken
    {
    }
}
