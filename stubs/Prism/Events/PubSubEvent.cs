// Stand-in for Prism's PubSubEvent and PubSubEvent<TPayload> (Prism.Events): publish/subscribe events.
using System;

namespace Prism.Events
{
    /// <summary>An event without payload.</summary>
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => InternalSubscribe(action);

        public void Publish()
        {
            foreach (Delegate d in Subscribers()) ((Action)d)();
        }
    }

    /// <summary>An event carrying a payload of type TPayload.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public void Publish(TPayload payload)
        {
            foreach (Delegate d in Subscribers()) ((Action<TPayload>)d)(payload);
        }
    }
}
