using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Asks the main window to add a tab ("ADD", ID = tab count) or select one ("MOVE", ID = index).
    /// </summary>
    public class TabUpdatedEvent : PubSubEvent<EventArgsStrInt> { }
}
