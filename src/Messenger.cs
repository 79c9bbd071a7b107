/*
 * Keeps one multicast handler per message type; Broadcast runs that type's handlers in the order
 * they were added, passing them the data.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
    public static void AddListener(GameMessageTypes type, Action<object> handler)
    {
        listeners.TryGetValue(type, out var current);
        // Adding to a null entry starts the chain; adding a handler twice makes it run twice per
        // broadcast.
        listeners[type] = current + handler;
    }

    public static void RemoveListener(GameMessageTypes type, Action<object> handler)
    {
        if (listeners.TryGetValue(type, out var current))
        {
            // Removing the last handler leaves a null entry, which Broadcast treats as no
            // listener.
            listeners[type] = current - handler;
        }
    }

    public static void Broadcast(GameMessageTypes type, object data, MessengerMode mode)
    {
        listeners.TryGetValue(type, out var current);
        if (current != null)
        {
            current(data);
        }
        else if (mode == MessengerMode.REQUIRE_LISTENER)
        {
            throw new InvalidOperationException("No listener for message " + type);
        }
    }

    static readonly Dictionary<GameMessageTypes, Action<object>> listeners = new Dictionary<GameMessageTypes, Action<object>>();
}
