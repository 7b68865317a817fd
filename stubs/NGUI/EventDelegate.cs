// Stand-in for the NGUI UI package: EventDelegate, a callback (a C# delegate, or a script and the
// name of one of its methods) kept in the lists that buttons and tweens run.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour m_target;
    [SerializeField] private string m_methodName;
    [NonSerialized] private Callback m_callback;

    /// <summary>Taken out of its list when it runs, so it runs once.</summary>
    public bool oneShot;

    private EventDelegate() { }  // for the engine's copy of serialized fields

    public EventDelegate(Callback call) { m_callback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_target = target;
        m_methodName = methodName;
    }

    /// <summary>Runs the callback; false when there is nothing to run.</summary>
    public bool Execute()
    {
        Callback call = m_callback;
        if (call == null && m_target != null && !string.IsNullOrEmpty(m_methodName))
            call = (Callback)Delegate.CreateDelegate(typeof(Callback), m_target, m_methodName, false, false);
        if (call == null) return false;
        call();
        return true;
    }

    private bool Holds(Callback call)
    {
        return m_callback != null && m_callback.Equals(call);
    }

    /// <summary>Adds the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.Holds(callback)) return del;
        EventDelegate added = new EventDelegate(callback);
        added.oneShot = oneShot;
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Holds(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>Runs every delegate of the list in order. One removed by an earlier one is skipped,
    /// one added meanwhile waits for the next call, and a one-shot delegate leaves the list as it
    /// runs (so it can add itself again). An exception is logged and the others still run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null || !list.Contains(del)) continue;
            if (del.oneShot) list.Remove(del);
            try { del.Execute(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
