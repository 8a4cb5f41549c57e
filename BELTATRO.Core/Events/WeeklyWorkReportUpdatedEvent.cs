using BELTATRO.Core.Classes;
using Prism.Events;

namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Published when a weekly work report dialog saves or closes, with the dialog position.
    /// </summary>
    public class WeeklyWorkReportUpdatedEvent : PubSubEvent<EventArgsStrIntPoint> { }
}
