using System;

namespace Torrozo.Core.RT.Event
{
    public enum EventType
    {
        LogEvent,
        PopMessageBox,
        PopBalloon,
        PopToast,
        PopUIMessage,
    }

    public enum EventLevel
    {
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// One event of the RT; Id grows with each event so a client asks only for newer ones.
    /// </summary>
    public class EventItem
    {
        public long Id { get; set; }
        public EventType Type { get; set; }
        public EventLevel Level { get; set; }
        public string Description { get; set; }
        public string Explaination { get; set; }
        public DateTime OccuringTime { get; set; }
    }
}
