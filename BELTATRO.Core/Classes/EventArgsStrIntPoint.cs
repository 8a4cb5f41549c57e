using System.Windows;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Payload of the dialog events that also carry the dialog's screen position.
    /// </summary>
    public class EventArgsStrIntPoint
    {
        public EventArgsStrIntPoint(string type, int id, int hashCode, Point points)
        {
            Type = type;
            ID = id;
            HashCode = hashCode;
            Points = points;
        }

        public string Type { get; }
        public int ID { get; }
        public int HashCode { get; }
        public Point Points { get; }
    }
}
