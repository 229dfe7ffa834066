// Stand-in for the Advanced C# Messenger: string-keyed events with no or one argument (the Callback delegates are in AppDefine.cs).
using System;
using System.Collections.Generic;

public static class Messenger
{
    /// <summary>
    /// Listeners stay in eventTable across scene loads in this stub, where the Advanced C#
    /// Messenger clears those not marked permanent when a level loads.
    /// </summary>
    public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    static void Add(string eventType, Delegate handler)
    {
        Delegate existing;
        eventTable.TryGetValue(eventType, out existing);
        if (existing != null && existing.GetType() != handler.GetType())
            throw new InvalidOperationException("Listener for " + eventType + " has type " + existing.GetType().Name + ", not " + handler.GetType().Name);
        eventTable[eventType] = Delegate.Combine(existing, handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate existing;
        if (!eventTable.TryGetValue(eventType, out existing))
            throw new InvalidOperationException("No listener for event " + eventType);
        Delegate rest = Delegate.Remove(existing, handler);
        if (rest == null) eventTable.Remove(eventType); else eventTable[eventType] = rest;
    }

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d)) return;
        Callback callback = d as Callback;
        if (callback == null) throw new InvalidOperationException("Event " + eventType + " has listeners of another signature");
        callback();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d)) return;
        Callback<T> callback = d as Callback<T>;
        if (callback == null) throw new InvalidOperationException("Event " + eventType + " has listeners of another signature");
        callback(arg1);
    }
}
