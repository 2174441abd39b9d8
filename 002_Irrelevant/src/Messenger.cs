using System;
using System.Collections.Generic;

///  Manages the sending of events by matching the event strings.
///  Supports events with uptil 2 arguments passed by value.
///  Contains no implementation specific to any one game.
static public class Messenger {
    /// <summary>
    /// Values stay typed as Delegate so one table can hold any signature; the casts below rely on
    /// every entry matching Callback.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
        lock (eventTable)
        {
            //Create new key if not there
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            // Adding the same handler twice makes it run twice per Invoke.
            eventTable[eventType] = (Callback)eventTable[eventType] + handler;
        }
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                // Removing the last handler drops the key, so Invoke then finds nothing.
                eventTable[eventType] = (Callback)eventTable[eventType] - handler;
                if (eventTable[eventType] == null)
                {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    /// <summary>
    /// Reads without the lock; an event with no listeners is silently ignored.
    /// </summary>
    public static void Invoke(string eventType)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            // A stored delegate of another type is skipped rather than throwing.
            Callback cb = d as Callback;
            if (cb != null)
            {
                cb();
            }
        }
    }
}

///  Manages the sending of events by matching the event strings.
///  Supports events with uptil 2 arguments passed by value.
///  Contains no implementation specific to any one game.
static public class Messenger<T>
{
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T> handler)
    {
        lock (eventTable)
        {
            //Create new key if not there
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
        }
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
                if (eventTable[eventType] == null)
                {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    public static void Invoke(string eventType, T arg1)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T> cb = d as Callback<T>;
            if (cb != null)
            {
                // Invoked synchronously on the caller's thread, in subscription order.
                cb(arg1);
            }
        }
    }
}

///  Manages the sending of events by matching the event strings.
///  Supports events with uptil 2 arguments passed by value.
///  Contains no implementation specific to any one game.
static public class Messenger<T, U>
{
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T, U> handler)
    {
        lock (eventTable)
        {
            //Create new key if not there
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
        }
    }

    public static void RemoveListener(string eventType, Callback<T, U> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
                if (eventTable[eventType] == null)
                {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    public static void Invoke(string eventType, T arg1, U arg2)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T, U> cb = d as Callback<T, U>;
            if (cb != null)
            {
                // Any exception from a handler stops the remaining handlers and reaches the
                // caller.
                cb(arg1, arg2);
            }
        }
    }
}
