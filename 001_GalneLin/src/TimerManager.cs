using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Named countdowns (upgrade deliveries, refills, the daily bonus). Each event ends at a point on
/// the game's clock, which is the wall clock at the start of the session plus the time the session
/// has run, so time spent away from the game counts too. The clock never starts a session behind
/// where the last one was saved. Update fires each due event's callback
/// once and removes it. Events registered to be saved are kept in the save data and come back at
/// the next launch without their callback: the owner registers again with the time still left to
/// get it.
/// </summary>
public class TimerManager
{
    #region Nested

    public enum eUnitType
    {
        SECONDS
    }

    /// <summary>
    /// One countdown: when it ends, what to call then, and whether it outlives the session.
    /// </summary>
    private class TimeEvent
    {
        public double m_endTime;
        public MyDelegates.DelegateVoid m_callback;
        public bool m_isToSave;
    }

    #endregion

    #region Attributes

    /// <summary>
    /// Saved events, one per line: key, end time in seconds since 1970 (UTC), separated by '|'.
    /// </summary>
    private const string SAVE_KEY = "TM_Events";
    /// <summary>
    /// The clock when the events were last saved, in seconds since 1970 (UTC).
    /// </summary>
    private const string CLOCK_KEY = "TM_Clock";

    private static readonly DateTime m_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private double m_sessionStartTime;
    private Dictionary<string, TimeEvent> m_events;

    #endregion

    #region Initialization

    /// <summary>
    /// Takes the session's start from the wall clock (or from the last saved clock, if that is
    /// later) and restores the saved events.
    /// </summary>
    public TimerManager()
    {
        double l_savedClock;
        double.TryParse(DataUtility.GetString(CLOCK_KEY, "0"), NumberStyles.Float, CultureInfo.InvariantCulture, out l_savedClock);
        m_sessionStartTime = Math.Max((DateTime.UtcNow - m_epoch).TotalSeconds, l_savedClock) - Time.realtimeSinceStartup;
        m_events = new Dictionary<string, TimeEvent>();
        LoadSavedEvents();
    }

    ~TimerManager()
    {
        m_events = null;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The game's clock, in seconds since 1970 (UTC).
    /// </summary>
    private double CurrentTime
    {
        get { return m_sessionStartTime + Time.realtimeSinceStartup; }
    }

    private DataSaveUtility DataUtility
    {
        get { return DataSaveUtility.Instance; }
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Starts an event that ends a_value units from now, replacing any event with the same key.
    /// With a_isToSave the event is kept across launches.
    /// </summary>
    public void RegisterTimeEvent(string a_key, MyDelegates.DelegateVoid a_callback, eUnitType a_unit, int a_value, bool a_isToSave)
    {
        bool l_wasSaved = m_events.ContainsKey(a_key) && m_events[a_key].m_isToSave;

        TimeEvent l_event = new TimeEvent();
        l_event.m_endTime = CurrentTime + GetSeconds(a_unit, a_value);
        l_event.m_callback = a_callback;
        l_event.m_isToSave = a_isToSave;
        m_events[a_key] = l_event;

        if (a_isToSave || l_wasSaved)
        {
            SaveData(this);
        }
    }

    /// <summary>
    /// Seconds until the event ends (0 once it is due), or -1 when there is no such event.
    /// </summary>
    public float GetTimeRemainingInSeconds(string a_key)
    {
        TimeEvent l_event;
        if (!m_events.TryGetValue(a_key, out l_event))
        {
            return -1.0f;
        }
        return (float)Math.Max(0.0, l_event.m_endTime - CurrentTime);
    }

    /// <summary>
    /// Called every frame: every due event is removed and its callback, if any, runs once.
    /// </summary>
    public void Update()
    {
        double l_now = CurrentTime;
        List<string> l_dueKeys = null;
        foreach (KeyValuePair<string, TimeEvent> l_pair in m_events)
        {
            if (l_pair.Value.m_endTime <= l_now)
            {
                if (l_dueKeys == null)
                {
                    l_dueKeys = new List<string>();
                }
                l_dueKeys.Add(l_pair.Key);
            }
        }

        if (l_dueKeys == null)
        {
            return;
        }

        bool l_isSavedChanged = false;
        for (int i = 0; i < l_dueKeys.Count; i++)
        {
            // An earlier callback may have registered this key again with a later end.
            TimeEvent l_event;
            if (!m_events.TryGetValue(l_dueKeys[i], out l_event) || l_event.m_endTime > l_now)
            {
                continue;
            }
            m_events.Remove(l_dueKeys[i]);
            l_isSavedChanged |= l_event.m_isToSave;
            // The event is gone before its callback runs, so the callback may register the same
            // key again.
            if (l_event.m_callback != null)
            {
                l_event.m_callback();
            }
        }

        if (l_isSavedChanged)
        {
            SaveData(this);
        }
    }

    /// <summary>
    /// Writes the given manager's events that are to be saved, and its clock, into the save data.
    /// </summary>
    public void SaveData(TimerManager a_timerManager)
    {
        StringBuilder l_data = new StringBuilder();
        foreach (KeyValuePair<string, TimeEvent> l_pair in a_timerManager.m_events)
        {
            if (!l_pair.Value.m_isToSave)
            {
                continue;
            }
            l_data.Append(l_pair.Key).Append('|').Append(l_pair.Value.m_endTime.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
        }
        DataUtility.SetString(SAVE_KEY, l_data.ToString());
        DataUtility.SetString(CLOCK_KEY, a_timerManager.CurrentTime.ToString("R", CultureInfo.InvariantCulture));
    }

    #endregion

    #region Private_Functions

    private static double GetSeconds(eUnitType a_unit, int a_value)
    {
        switch (a_unit)
        {
            case eUnitType.SECONDS:
            default:
                return a_value;
        }
    }

    /// <summary>
    /// Restored events have no callback until their owner registers them again.
    /// </summary>
    private void LoadSavedEvents()
    {
        string[] l_lines = DataUtility.GetString(SAVE_KEY, string.Empty).Split('\n');
        for (int i = 0; i < l_lines.Length; i++)
        {
            int l_separator = l_lines[i].LastIndexOf('|');
            double l_endTime;
            if (l_separator <= 0 || !double.TryParse(l_lines[i].Substring(l_separator + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out l_endTime))
            {
                continue;
            }
            TimeEvent l_event = new TimeEvent();
            l_event.m_endTime = l_endTime;
            l_event.m_isToSave = true;
            m_events[l_lines[i].Substring(0, l_separator)] = l_event;
        }
    }

    #endregion
}
