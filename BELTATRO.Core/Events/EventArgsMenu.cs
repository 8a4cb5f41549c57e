using BELTATRO.Core.Models;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Payload of MenuUpdatedEvent: what happened, the menu itself, and the sender's hash code.
    /// </summary>
    public class EventArgsMenu
    {
        public EventArgsMenu(string type, Menu menu, int hashCode)
        {
            Type = type;
            Menu = menu;
            HashCode = hashCode;
        }

        public string Type { get; }
        public Menu Menu { get; }
        public int HashCode { get; }
    }
}
