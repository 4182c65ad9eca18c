// Stand-in for the Messenger message hub (Messenger, Messenger<T>, Messenger<T, U>): a small working replacement.
// One table keyed by the event's name; all listeners of one name share one signature, and adding or
// broadcasting with another throws an exception that names the event. A broadcast no one listens to does nothing.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

static class MessengerTable
{
    static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

    internal static void Add(string eventType, Delegate listener)
    {
        Delegate current;
        table.TryGetValue(eventType, out current);
        Check(eventType, current, listener.GetType());
        table[eventType] = Delegate.Combine(current, listener);
    }

    internal static void Remove(string eventType, Delegate listener)
    {
        Delegate current;
        if (table.TryGetValue(eventType, out current))
        {
            Check(eventType, current, listener.GetType());
            current = Delegate.Remove(current, listener);
            if (current == null)
            {
                table.Remove(eventType);
            }
            else
            {
                table[eventType] = current;
            }
        }
    }

    internal static T Get<T>(string eventType) where T : Delegate
    {
        Delegate current;
        table.TryGetValue(eventType, out current);
        Check(eventType, current, typeof(T));
        return (T)current;
    }

    internal static void Clear()
    {
        table.Clear();
    }

    static void Check(string eventType, Delegate current, Type wanted)
    {
        if (current != null && current.GetType() != wanted)
        {
            throw new InvalidOperationException("Event \"" + eventType + "\" has listeners of type " + current.GetType().Name + ", not " + wanted.Name + ".");
        }
    }
}

public static class Messenger
{
    // For the host: forget every listener, as a fresh start does.
    public static void Cleanup()
    {
        MessengerTable.Clear();
    }

    public static void AddListener(string eventType, Callback handler)
    {
        MessengerTable.Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        MessengerTable.Remove(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        Callback callback = MessengerTable.Get<Callback>(eventType);
        if (callback != null)
        {
            callback();
        }
    }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler)
    {
        MessengerTable.Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        MessengerTable.Remove(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1)
    {
        Callback<T> callback = MessengerTable.Get<Callback<T>>(eventType);
        if (callback != null)
        {
            callback(arg1);
        }
    }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler)
    {
        MessengerTable.Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback<T, U> handler)
    {
        MessengerTable.Remove(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = MessengerTable.Get<Callback<T, U>>(eventType);
        if (callback != null)
        {
            callback(arg1, arg2);
        }
    }
}
