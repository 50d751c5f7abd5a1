/*
 * Keeps two tables of handler lists, one keyed by int ids and one by enum values, and calls every
 * handler stored under an id when that id is broadcast with zero to four values. The typed
 * Register and UnRegister overloads cast to Delegate and pass the handler to the untyped method
 * for their key kind, so both tables hold plain Delegate lists. Broadcast casts each stored entry
 * back to the Callback shape that matches its own argument count. Every handler under one id must
 * therefore have been registered with that same shape. The two tables never share entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : Singleton<EventManager>
{
	/// <summary>
	/// Handler lists for int ids. A key stays in the table after UnRegisterEventHandle or
	/// UnRegisterType empties its list, and only UnRegisterAll removes it.
	/// </summary>
	protected Map<int, List<Delegate>> mEevents = new Map<int, List<Delegate>>();
	/// <summary>
	/// Plays the same role as mEevents for enum keys. The int Broadcast overloads never see
	/// registrations made here, and the enum overloads never see int ones.
	/// </summary>
	protected Map<Enum, List<Delegate>> mEeventEx = new Map<Enum, List<Delegate>>();
	/// <summary>
	/// Adds action to the list for eventType and creates the list on first use. List.Contains
	/// compares delegates by target and method, so registering the same handler twice keeps one
	/// entry, and it runs once per broadcast.
	/// </summary>
	public void RegisterEventHandle(int eventType, Delegate action)
	{
        if (mEevents.ContainsKey(eventType))
        {
            List<Delegate> events = mEevents[eventType];
            if (!events.Contains(action))
            {
                events.Add(action);
            }
        }
        else
        {
            List<Delegate> events = new List<Delegate>();
            events.Add(action);

            mEevents.Add(eventType, events);
        }
	}

    /// <summary>
    /// Callers can pass a method group or lambda to these typed overloads without casting. The cast
    /// to Delegate selects the untyped overload; without it the call would resolve back to this
    /// method and recurse forever.
    /// </summary>
    public void RegisterEventHandle(int eventType, Callback action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T>(int eventType, Callback<T> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T1, T2>(int eventType, Callback<T1, T2> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T1, T2, T3>(int eventType, Callback<T1, T2, T3> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T1, T2, T3, T4>(int eventType, Callback<T1, T2, T3, T4> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    /// <summary>
    /// Removes one matching entry, and ignores an unknown id or a handler that is not in the list.
    /// Pass the delegate that was registered, or one built from the same method and target, or
    /// nothing is removed.
    /// </summary>
    public void UnRegisterEventHandle(int eventType, Delegate action)
    {
        if (mEevents.ContainsKey(eventType))
        {
            List<Delegate> events = mEevents[eventType];
            events.Remove(action);
        }
    }

    public void UnRegisterEventHandle(int eventType, Callback action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T>(int eventType, Callback<T> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T1, T2>(int eventType, Callback<T1, T2> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T1, T2, T3>(int eventType, Callback<T1, T2, T3> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T1, T2, T3, T4>(int eventType, Callback<T1, T2, T3, T4> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    /// <summary>
    /// Drops every handler for eventType but leaves the empty list in the table, so later
    /// broadcasts for that id stop at the Count check.
    /// </summary>
    public void UnRegisterType(int eventType)
    {
        if (mEevents.ContainsKey(eventType))
        {
            List<Delegate> events = mEevents[eventType];
            events.Clear();
        }
    }

    /// <summary>
    /// Returns quietly when nothing is registered, so broadcasting an id that has no listeners is
    /// allowed.
    /// </summary>
    public void Broadcast(int eventType)
    {
        if (!mEevents.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEevents[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        // The loop walks from the last index down. A handler that unregisters itself during the
        // call only shifts entries that were already visited, so none of the remaining handlers is
        // skipped. Handlers therefore run newest first: if A is registered and then B, the order
        // is B, then A.
        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            // This cast throws InvalidCastException if a handler under this id was registered with
            // arguments, so parameterless and parameterized handlers must not share an id.
            Callback pFun = (Callback)events[pSize];
            pFun();
        }
    }

    public void Broadcast<T>(int eventType, T param)
    {
        if (!mEevents.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEevents[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        // T must match the registered Callback<T> exactly. Broadcast(id, 5) infers T as int, so a
        // Callback<float> handler fails the cast even though int converts to float.
        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            Callback<T> pFun = (Callback<T>)events[pSize];
            pFun(param);
        }
    }

    public void Broadcast<T1, T2>(int eventType, T1 param1, T2 param2)
    {
        if (!mEevents.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEevents[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            // The generic arguments are inferred from the values passed. Give T1 and T2 explicitly
            // when a literal or null would infer other types.
            Callback<T1, T2> pFun = (Callback<T1, T2>)events[pSize];
            pFun(param1, param2);
        }
    }

    public void Broadcast<T1, T2, T3>(int eventType, T1 param1, T2 param2, T3 param3)
    {
        if (!mEevents.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEevents[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            Callback<T1, T2, T3> pFun = (Callback<T1, T2, T3>)events[pSize];
            pFun(param1, param2, param3);
        }
    }

    public void Broadcast<T1, T2, T3, T4>(int eventType, T1 param1, T2 param2, T3 param3, T4 param4)
    {
        if (!mEevents.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEevents[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            // The same exact-type rule holds for each of T1 to T4.
            Callback<T1, T2, T3, T4> pFun = (Callback<T1, T2, T3, T4>)events[pSize];
            pFun(param1, param2, param3, param4);
        }
    }

    /// <summary>
    /// Works like the int registration above, keyed by the boxed Enum value, with the same
    /// duplicate check.
    /// </summary>
    public void RegisterEventHandle(Enum eventType, Delegate action)
    {
        if (mEeventEx.ContainsKey(eventType))
        {
            List<Delegate> events = mEeventEx[eventType];
            if (!events.Contains(action))
            {
                events.Add(action);
            }
        }
        else
        {
            List<Delegate> events = new List<Delegate>();
            events.Add(action);

            mEeventEx.Add(eventType, events);
        }
    }


    /// <summary>
    /// These overloads cast to Delegate for the same reason as the int ones.
    /// </summary>
    public void RegisterEventHandle(Enum eventType, Callback action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T>(Enum eventType, Callback<T> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T1, T2>(Enum eventType, Callback<T1, T2> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T1, T2, T3>(Enum eventType, Callback<T1, T2, T3> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    public void RegisterEventHandle<T1, T2, T3, T4>(Enum eventType, Callback<T1, T2, T3, T4> action)
    {
        RegisterEventHandle(eventType, (Delegate)action);
    }

    /// <summary>
    /// Removes one matching entry. An unknown enum key or a handler that is not in the list leaves
    /// the table unchanged.
    /// </summary>
    public void UnRegisterEventHandle(Enum eventType, Delegate action)
    {
        if (mEeventEx.ContainsKey(eventType))
        {
            List<Delegate> events = mEeventEx[eventType];
            events.Remove(action);
        }
    }

    public void UnRegisterEventHandle(Enum eventType, Callback action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T>(Enum eventType, Callback<T> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T1, T2>(Enum eventType, Callback<T1, T2> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T1, T2, T3>(Enum eventType, Callback<T1, T2, T3> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    public void UnRegisterEventHandle<T1, T2, T3, T4>(Enum eventType, Callback<T1, T2, T3, T4> action)
    {
        UnRegisterEventHandle(eventType, (Delegate)action);
    }

    /// <summary>
    /// Clears the handlers but keeps the key, as the int version does.
    /// </summary>
    public void UnRegisterType(Enum eventType)
    {
        if (mEeventEx.ContainsKey(eventType))
        {
            List<Delegate> events = mEeventEx[eventType];
            events.Clear();
        }
    }

    /// <summary>
    /// Unlike every other Broadcast, this one reports whether any handler ran. It returns false for
    /// an unknown key or an emptied list.
    /// </summary>
    public bool Broadcast(Enum eventType)
    {
        if (!mEeventEx.ContainsKey(eventType))
        {
            return false;
        }

        List<Delegate> events = mEeventEx[eventType];
        if (events.Count <= 0)
        {
            return false;
        }
        // Handlers run in registration order, oldest first, the reverse of the other overloads.
        Delegate[] snapshot = events.ToArray();
        for (int i = 0; i < snapshot.Length; i++ )
        {
            Callback pFun = (Callback)snapshot[i];
            pFun();
        }
        return true;
    }

    public void Broadcast<T>(Enum eventType, T param)
    {
        if (!mEeventEx.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEeventEx[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        // Handlers run newest first, as in the int overloads, and the exact-type cast rule
        // applies.
        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            Callback<T> pFun = (Callback<T>)events[pSize];
            pFun(param);
        }
    }

    public void Broadcast<T1, T2>(Enum eventType, T1 param1, T2 param2)
    {
        if (!mEeventEx.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEeventEx[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        // Every handler stored under this enum key must be a Callback<T1, T2> with the same
        // inferred types.
        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            Callback<T1, T2> pFun = (Callback<T1, T2>)events[pSize];
            pFun(param1, param2);
        }
    }

    public void Broadcast<T1, T2, T3>(Enum eventType, T1 param1, T2 param2, T3 param3)
    {
        if (!mEeventEx.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEeventEx[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            Callback<T1, T2, T3> pFun = (Callback<T1, T2, T3>)events[pSize];
            pFun(param1, param2, param3);
        }
    }

    public void Broadcast<T1, T2, T3, T4>(Enum eventType, T1 param1, T2 param2, T3 param3, T4 param4)
    {
        if (!mEeventEx.ContainsKey(eventType))
        {
            return;
        }

        List<Delegate> events = mEeventEx[eventType];
        if (events.Count <= 0)
        {
            return;
        }

        // Runs from the last handler to the first, so a handler may unregister itself without any
        // other being skipped.
        for (int pSize = events.Count - 1; pSize >= 0; pSize--)
        {
            Callback<T1, T2, T3, T4> pFun = (Callback<T1, T2, T3, T4>)events[pSize];
            pFun(param1, param2, param3, param4);
        }
    }

    /// <summary>
    /// Empties both tables and removes their keys, so every listener must register again
    /// afterwards.
    /// </summary>
    public void UnRegisterAll()
    {
        mEevents.Clear();
        mEeventEx.Clear();
    }
}
