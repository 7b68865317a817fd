using System.Collections;
using UnityEngine;

/// <summary>
/// Fires the game's voice-overs through the "voiceovers" sound group, now or after a delay, and
/// tells a listener when the voice-overs are over. There is no audio in this build, so a fired
/// voice-over is over at once and a scheduled one when it fires.
/// </summary>
public class VoiceOverHandler : MonoBehaviour
{
    [SerializeField]
    private string m_voiceOverGroup = "voiceovers";

    /// <summary>
    /// Voice-overs scheduled and not fired yet.
    /// </summary>
    private int m_scheduledCount = 0;

    private MyDelegates.DelegateVoid m_onVOOver;

    #region Init
    /// <summary>
    /// Starts the menu with no voice-over pending.
    /// </summary>
    public void Init(MainMenuUIController a_uiController)
    {
        ClearAssignedEvents();
    }

    /// <summary>
    /// Starts the fight with no voice-over pending.
    /// </summary>
    public void Init(LevelController a_levelController)
    {
        ClearAssignedEvents();
    }
    #endregion

    #region VoiceOvers
    /// <summary>
    /// Plays the voice-over variation named after a_type in the voice-over group. A muted group
    /// plays nothing.
    /// </summary>
    public void FireVo(eVOType a_type)
    {
        MasterAudio.PlaySound(m_voiceOverGroup, 1f, null, 0f, a_type.ToString());
    }

    /// <summary>
    /// Fires a_type after a_delayInSeconds seconds of game time. The wait runs on this object, so
    /// on an inactive one nothing is scheduled.
    /// </summary>
    public void ScheduleVO(eVOType a_type, int a_delayInSeconds)
    {
        if (StartCoroutine(FireScheduledVO(a_type, a_delayInSeconds)) != null)
        {
            m_scheduledCount++;
        }
    }

    /// <summary>
    /// a_onVOOver runs at once when no voice-over is scheduled, otherwise when the last scheduled
    /// one fires. A new call replaces a callback still waiting.
    /// </summary>
    public void VOOverEvent(MyDelegates.DelegateVoid a_onVOOver)
    {
        if (m_scheduledCount > 0)
        {
            m_onVOOver = a_onVOOver;
        }
        else if (a_onVOOver != null)
        {
            a_onVOOver();
        }
    }

    /// <summary>
    /// Drops the scheduled voice-overs and the callback waiting for them, which then never runs.
    /// </summary>
    public void ClearAssignedEvents()
    {
        StopAllCoroutines();
        m_scheduledCount = 0;
        m_onVOOver = null;
    }

    private IEnumerator FireScheduledVO(eVOType a_type, int a_delayInSeconds)
    {
        yield return new WaitForSeconds(a_delayInSeconds);

        FireVo(a_type);
        m_scheduledCount--;

        if (m_scheduledCount == 0 && m_onVOOver != null)
        {
            MyDelegates.DelegateVoid onVOOver = m_onVOOver;
            m_onVOOver = null;
            onVOOver();
        }
    }
    #endregion

    void OnDestroy()
    {
        m_onVOOver = null;
    }
}
