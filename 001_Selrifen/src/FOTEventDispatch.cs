/*
 * Static event bus keyed by EventType: handlers are chained into one multicast delegate per
 * key, and BroardcastEvent calls each with the payload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FOTEventDispatch
{
    public delegate void DelegateEvent(object data);
    static Dictionary<EventType, DelegateEvent> dictEvents = new Dictionary<EventType, DelegateEvent>();
    
    //增加一个消息监听
    public static void RegisterEvent(EventType event_name, DelegateEvent d)
    {
        if (dictEvents.ContainsKey(event_name))
        {
            // Registering the same handler twice chains it twice, so it runs twice per broadcast.
            dictEvents[event_name] += d;
        }
        else
        {
            dictEvents[event_name] = d;
        }
    }
    //移除一个消息监听
    public static void UnregisterEvent(EventType event_name, DelegateEvent d)
    {
        if(!dictEvents.ContainsKey(event_name))
        {
            return;
        }
        // Removing the last handler leaves a null delegate under the key, which BroardcastEvent
        // checks for.
        dictEvents[event_name] -= d;
    }
    //发布消息
    public static void BroardcastEvent(EventType event_name, object ob=null)
    {
        if (!dictEvents.ContainsKey(event_name))
        {
            return;
        }
        if (dictEvents[event_name] == null)
        {
            return;
        }
        // GetInvocationList is a snapshot, so removing handlers inside the loop doesn't disturb
        // the iteration.
        foreach (DelegateEvent p in dictEvents[event_name].GetInvocationList())
        {
            // Target.Equals(null) is true for a destroyed UnityEngine.Object, whose equality
            // override reports it as null; that handler is removed instead of called.
            if (p.Target != null && p.Target.Equals(null))
            {
                dictEvents[event_name] -= p;
                continue;
            }
            p(ob);
        }

    }
}
