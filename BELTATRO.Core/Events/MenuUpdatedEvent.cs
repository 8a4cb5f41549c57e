using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published when a menu is created, saved or its edit cancelled, so the menu tree and list follow.
    /// </summary>
    public class MenuUpdatedEvent : PubSubEvent<EventArgsMenu> { }
}
