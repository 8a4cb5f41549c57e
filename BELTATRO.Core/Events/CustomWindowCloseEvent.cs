using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published by the login view when the user gives up, so the initial screen closes.
    /// </summary>
    public class CustomWindowCloseEvent : PubSubEvent { }
}
