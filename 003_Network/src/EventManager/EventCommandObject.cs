/*
 * Exposes the System.Type of EVENT_COMMAND_TYPE and its hash code, both computed once per closed
 * generic type in static readonly fields that every instance shares.
 */
namespace SyleRen.EventUtil
{
    class EventCommandObject<EVENT_COMMAND_TYPE> : IEventCommandObject
        where EVENT_COMMAND_TYPE : class
    {
        public System.Type EventType { get { return eventType; } }
        public int EventTypeHash { get { return eventTypeHash; } }

        public EventCommandObject()
        {
        }

        internal static readonly System.Type eventType = typeof(EVENT_COMMAND_TYPE);
        internal static readonly int eventTypeHash = typeof(EVENT_COMMAND_TYPE).GetHashCode();
    }
}
