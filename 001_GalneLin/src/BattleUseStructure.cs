/*
 * Drives a row of meter slots that show how many battle uses are filled, purchased or not yet
 * purchased, plus a countdown label to the next slot. SetBattleUseProgressMeter tints each
 * BattleUseSlot and hooks a click handler onto either a stats button or the background. SetTimer
 * formats the remaining seconds as hh:mm:ss through GetTimeInHrFormat.
 */
using UnityEngine;

public class BattleUseStructure : MonoBehaviour
{
    /////////////Private Variables///////////
    [SerializeField]
    private GameObject m_rootGo = null;
    [SerializeField]
    private GameObject m_bg;
    [SerializeField]
    private BattleUseSlot[] m_battleUseSlots = null;
    [SerializeField]
    public Color32 m_purchasedColor;
    [SerializeField]
    private Color32 m_nonPurchasedColor;
    [SerializeField]
    private Color32 m_filledColor;
    [SerializeField]
    private StatsButtonUpdate m_statsButtonUpData;
    [SerializeField]
    private UILabel m_timeToNextBattleSlot;
    /////////////Public Functions///////////     
    public bool SetBattleUseVisibility { set { m_rootGo.SetActive(value); } }
    public bool SetTimerVisibility { set { m_timeToNextBattleSlot.gameObject.SetActive(value); } }
    public BattleUseSlot[] Slots { get { return m_battleUseSlots; } }
   
    /// <summary>
    /// Three loops share one index, so slots are painted in order: filled, then purchased, then
    /// non-purchased. With 5 slots, 3 purchased and 1 filled, slot 0 is filled, slots 1–2 purchased
    /// and 3–4 non-purchased; if filled exceeds purchased, filled wins and the middle loop paints
    /// nothing.
    /// </summary>
    public void SetBattleUseProgressMeter( int a_purchasedSlots, int a_filledSlots,UIEventListener.VoidDelegate a_delegate = null)
    {
        int l_slots = 0;
        for( ; l_slots < a_filledSlots && l_slots < m_battleUseSlots.Length; l_slots++)
        {
            m_battleUseSlots[l_slots].SetColor = m_filledColor;
        }
        for( ; l_slots < a_purchasedSlots && l_slots < m_battleUseSlots.Length; l_slots++)
        {
            m_battleUseSlots[l_slots].SetColor = m_purchasedColor;
        }
        for( ; l_slots < m_battleUseSlots.Length; l_slots++)
        {
            m_battleUseSlots[l_slots].SetColor = m_nonPurchasedColor;
        }
        // The stats button, when assigned, takes precedence over the background; with a null
        // delegate the background is only shown and its earlier onClick is left in place.
        if (a_delegate == null)
        {
            if (m_statsButtonUpData != null)
            {
                m_statsButtonUpData.SetProgressBar(null);
            }
            else if (m_bg != null)
            {
                m_bg.SetActive(true);
            }
        }
        else
        {
            if (m_statsButtonUpData != null)
            {
                m_statsButtonUpData.SetProgressBar(a_delegate);
            }
            else if (m_bg != null)
            {
                m_bg.SetActive(true);
                UIEventListener.Get(m_bg).onClick = a_delegate;
            }
        }
    }
    
    public void SetTimer(float a_maxTimer, float a_timeRemaining,int a_curentSlot)
    {
        m_timeToNextBattleSlot.gameObject.SetActive(true);
        // Adding one before truncating to whole seconds shows a remaining 0.2 s as 00:00:01 and
        // 59.4 s as 00:01:00, so the label does not read zero while time is left.
        string l_time = GetTimeInHrFormat((long)(a_timeRemaining+1));
        m_timeToNextBattleSlot.text = l_time;
    }

    /// <summary>
    /// Splits a second count into hours, minutes and seconds and zero-pads each one below 10: 3725
    /// gives 1 h with 125 s left, then 2 min and 5 s, so "01:02:05". Hours above 99 simply widen
    /// the first field.
    /// </summary>
    public string GetTimeInHrFormat(long a_time)
    {
        int l_secondInOneMin = 60;
        int l_secondsInOneHour = 60 * 60;

        string l_timeFormat = null;
        string l_colon = ":";

        long l_hours = a_time / l_secondsInOneHour;
        long l_remainingDuration = a_time % l_secondsInOneHour;

        long l_minutes = l_remainingDuration / l_secondInOneMin;
        l_remainingDuration = Mathf.FloorToInt(l_remainingDuration % l_secondInOneMin);

        // for hrs
        if (l_hours > 9)
        {
            l_timeFormat = string.Empty + l_hours + l_colon;
        }
        else
        {
            l_timeFormat = "0" + l_hours + l_colon;
        }
        if (l_minutes > 9)
        {
            l_timeFormat = l_timeFormat + l_minutes + l_colon;
        }
        else
        {
            string temp = l_timeFormat;
            l_timeFormat = temp + "0" + l_minutes + l_colon;
        }

        if (l_remainingDuration > 9)
        {
            l_timeFormat += l_remainingDuration;
        }
        else
        {
            l_timeFormat = l_timeFormat + "0" + l_remainingDuration;
        }
        return l_timeFormat;
    }
}
