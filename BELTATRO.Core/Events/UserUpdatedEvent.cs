using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published when a user record is created or saved, so the list that opened it can reload.
    /// </summary>
    public class UserUpdatedEvent : PubSubEvent<EventArgsStrInt> { }
}
