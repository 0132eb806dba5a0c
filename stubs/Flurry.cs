// Stand-in for the Flurry analytics SDK: nothing is sent; each logged event is kept in Flurry.Events for the host to read
// (cleared by Host.Reset).
using System.Collections.Generic;

namespace Flurry
{
    public class Flurry
    {
        public class Event
        {
            public string name;
            public Dictionary<string, string> parameters;
            public bool timed;
        }

        /// <summary>Stand-in only: the events logged so far, in order.</summary>
        public static readonly List<Event> Events = new List<Event>();

        static Flurry() => UnityEngine.Host.Resetting += Events.Clear;

        public void init() { }

        public void LogEvent(string eventName) => LogEvent(eventName, null, false);

        public void LogEvent(string eventName, Dictionary<string, string> parameters) => LogEvent(eventName, parameters, false);

        public void LogEvent(string eventName, bool timed) => LogEvent(eventName, null, timed);

        void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed) =>
            Events.Add(new Event { name = eventName, parameters = parameters, timed = timed });
    }
}
