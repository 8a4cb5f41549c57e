using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published by the login view when sign-in succeeded, so the initial screen lets the program go on.
    /// </summary>
    public class CustomWindowContinueEvent : PubSubEvent { }
}
