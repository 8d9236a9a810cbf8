/*
 * Keeps one named-event table for each type argument T, shared through Service's single instance;
 * Notify on a name that nobody listened to does nothing.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class EventNotifier<T> : Service<EventNotifier<T>>
    {
        Dictionary<string, Action> listeners = new Dictionary<string, Action>();

        public void Listen(string eventName, Action listener)
        {
            Action listening;
            listeners.TryGetValue(eventName, out listening);
            // On a new name listening is null, and null + listener is just the listener; a
            // listener added twice runs twice.
            listeners[eventName] = listening + listener;
        }

        /// <summary>
        /// Calls every listener of that name in the order they came.
        /// </summary>
        public void Notify(string eventName)
        {
            Action listening;
            if (listeners.TryGetValue(eventName, out listening))
            {
                listening();
            }
        }
    }
}
