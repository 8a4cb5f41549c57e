/*
 * Declares a Prism publish/subscribe event that carries an EventArgsStrIntPoint payload.
 */
using BELTATRO.Core.Classes;
using Prism.Events;

namespace BELTATRO.Core.Events
{
    public class NoticsUpdatedEvent : PubSubEvent<EventArgsStrIntPoint> { }
}
