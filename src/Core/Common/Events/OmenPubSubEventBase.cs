using Prism.Events;

namespace IXVEVO.Omen.Core.Common.Events
{
    /// <summary>
    /// Base of the program's events that carry a payload; TEvent is the event type itself.
    /// </summary>
    public abstract class OmenPubSubEventBase<TEvent, TPayload> : PubSubEvent<TPayload>
    {
    }
}
