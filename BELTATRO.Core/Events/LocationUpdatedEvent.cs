using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published when a location record is created or saved, so the list that opened it can reload.
    /// </summary>
    public class LocationUpdatedEvent : PubSubEvent<EventArgsStrInt> { }
}
