namespace BELTATRO.Core.Events
{
    /// <summary>
    /// Payload of the update events: what happened (Type), to which record (ID), and the hash code
    /// of the view model that should react.
    /// </summary>
    public class EventArgsStrInt
    {
        public EventArgsStrInt(string type, int id) : this(type, id, 0) { }

        public EventArgsStrInt(string type, int id, int hashCode)
        {
            Type = type;
            ID = id;
            HashCode = hashCode;
        }

        public string Type { get; }
        public int ID { get; }
        public int HashCode { get; }
    }
}
