using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published when a notice record is created or saved, so the list that opened it can reload.
    /// </summary>
    public class NoticeUpdatedEvent : PubSubEvent<EventArgsStrInt> { }
}
