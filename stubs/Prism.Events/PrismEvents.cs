// Stand-in for Prism.Events of the Prism.Core package, which no registry here serves: only the
// members that the module, the example and the tests call. Subscribers run on the publisher's thread.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>
    /// Hands out the events by type.
    /// </summary>
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : new();
    }

    /// <summary>
    /// Keeps one instance per event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEvent), out object instance))
                {
                    instance = new TEvent();
                    _events.Add(typeof(TEvent), instance);
                }
                return (TEvent)instance;
            }
        }
    }

    /// <summary>
    /// An event without a payload.
    /// </summary>
    public class PubSubEvent
    {
        private readonly PubSubEvent<object> _event = new PubSubEvent<object>();

        public void Subscribe(Action action)
        {
            _event.Subscribe(payload => action());
        }

        public void Publish()
        {
            _event.Publish(null);
        }
    }

    /// <summary>
    /// An event that carries a payload of type TPayload.
    /// </summary>
    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscribers)
            {
                _subscribers.Add(action);
            }
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (_subscribers)
            {
                subscribers = _subscribers.ToArray();
            }
            foreach (Action<TPayload> subscriber in subscribers)
            {
                subscriber(payload);
            }
        }
    }
}
