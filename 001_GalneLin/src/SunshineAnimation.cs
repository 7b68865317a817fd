/*
 * Plays the post-fight sunshine reward sequence: a tube animation, then a drain that moves the
 * fight's bonus from the tube into the HUD meter and counter, then a reverse animation. After
 * that, the menu goes to the achievement popup or to league selection. Update steps through
 * PLAY_MODE, DRAIN_MODE and REVERSE_MODE, and m_Drain is reused as the delay timer before draining
 * and before reversing. StartAnimation runs OnReset only on its first call; OnReset greys the top
 * bar buttons, and CheckForNextMenuState restores them. In the first-time flow, PLAY_MODE parks in
 * NONE and draining starts only when OnSunshineDone is invoked.
 */
using UnityEngine;
using GalneLin;
using System;

public class SunshineAnimation : UIControllerBase {

    [SerializeField] GameObject m_sunShineTube;
    [SerializeField] PlayAnimationSet m_Animation;
    [SerializeField] UISprite m_fillStrite;
    [SerializeField] GameObject m_button;
    [SerializeField] GameObject m_buttonRev;
    [SerializeField] UILabel m_sunShineChangeValue;
    [SerializeField] UILabel m_outOffValue;
    [SerializeField] CallToAction m_labelCalltoAction;

    [SerializeField] UISprite m_hudFillSprite;

    float m_factorTime;
    float m_Drain;
    [SerializeField] float m_currentSunShineValue;
    [SerializeField] float m_totalSunShineValue;
    [SerializeField] float m_sunShineDraintime = 1.0F;
    [SerializeField] float m_startDrain = 0.5f;
    [SerializeField] float m_startRevese = 0.5f;
    /// <summary>
    /// Overwritten in OnReset with the league total; the field value is only a default until then.
    /// </summary>
    [SerializeField] int m_maxSunshineValue=3000;
    [SerializeField] GameObject[] m_disableObj;
    /// <summary>
    /// The counter increase for the current frame during the drain.
    /// </summary>
    float m_factorSunshine;
    float m_current;

    /// <summary>
    /// True from OnReset until the counter reaches the total; clearing it ends the drain.
    /// </summary>
    bool m_isDone;
    bool m_isReverse;

    public GameObject m_bubbles;
    public GameObject m_greenTrail;
    public Action OnSunshineDone;

    enum mode
    {
        NONE,
        PLAY_MODE,
        DRAIN_MODE,
        REVERSE_MODE,
    }

    mode _state;
    bool m_isStart = false;
    Vector3 m_bubblesPos = new Vector3(1,90.6f,0);
	void Start () {
    }

    /// <summary>
    /// Subscribed only in the first-time flow; OnDisable drops every subscriber, not just this one.
    /// </summary>
    void OnEnable()
    {
        if(GameManager.Instance.ISSunshineFTUE)
            OnSunshineDone += OnSunshineFtueDone;
    }

    void OnDisable()
    {
        if (OnSunshineDone != null)
        {
            OnSunshineDone = null;
        }
    }

    private void OnSunshineFtueDone()
    {
        _state = mode.DRAIN_MODE;
        m_bubbles.SetActive(true);
        m_greenTrail.SetActive(true);
    }

    void Update()
    {
        switch (_state)
        {
            case mode.PLAY_MODE:
                // The drain starts once the play animation has finished; in the first-time flow it
                // waits for OnSunshineFtueDone instead.
                if (m_Animation.ISFinish && m_isDone)
                {
                    if (!GameManager.Instance.ISSunshineFTUE)
                    {
                        m_bubbles.SetActive(true);
                        m_greenTrail.SetActive(true);
                        _state = mode.DRAIN_MODE;
                    }
                    else
                    {
                        _state = mode.NONE;
                    }
                }
                break;
            case mode.DRAIN_MODE:
                // Waits m_startDrain seconds, counted in m_Drain, before draining begins.
                if (m_Drain > m_startDrain)
                {
                    if (!m_labelCalltoAction.StartCallToAction)
                    {
                        m_labelCalltoAction.StartCallToAction = true;
                    }
                    if (m_fillStrite.fillAmount > 0)
                    {
                        // The tube empties at 1 / m_sunShineDraintime per second, so a full tube
                        // takes m_sunShineDraintime seconds. The bubbles follow the level, from y
                        // 90 when full down to -130 when empty.
                        m_factorTime = (1 / m_sunShineDraintime) * Time.deltaTime;
                        m_fillStrite.fillAmount -= m_factorTime;
                        m_bubblesPos.y = 90 - ((1 - m_fillStrite.fillAmount) * 220);
                        m_bubbles.transform.localPosition = m_bubblesPos;
                    }
                    if (m_current < m_totalSunShineValue)
                    {
                        // The counter rises by the bonus over the drain time each second, so it
                        // covers the bonus in about the time the tube takes to empty; e.g. a bonus
                        // of 200 with a drain time of 1 at 60 fps adds about 3.3 per frame.
                        m_factorSunshine = (m_currentSunShineValue / m_sunShineDraintime) * Time.deltaTime;
                        m_current += m_factorSunshine;
                        // Clamped to the total so the shown value cannot pass the collected
                        // amount.
                        if (m_current >= m_totalSunShineValue)
                        {
                            m_current = m_totalSunShineValue;
                            m_isDone = false;
                        }
                        m_sunShineChangeValue.text = ((int)m_current).ToString() ;
                        m_hudFillSprite.fillAmount =(float) m_current / m_maxSunshineValue;
                    }

                    // End of drain: the tube is forced empty even if its fill had not reached
                    // zero, and m_Drain is reset for the reverse delay.
                    if (!m_isDone)
                    {
                        m_fillStrite.fillAmount = 0;
                        m_labelCalltoAction.StartCallToAction = false;
                        m_hudFillSprite.fillAmount = (float)m_current / m_maxSunshineValue;
                        m_Drain = 0;
                        _state = mode.REVERSE_MODE;
                        m_bubbles.SetActive(false);
                        m_greenTrail.SetActive(false);
                    }
                }
                else
                {
                    m_Drain += Time.deltaTime;
                }
                break;
            case mode.REVERSE_MODE:
                if (m_isReverse)
                {
                    // Only track 1 finishing is checked to end the reverse, although both tracks
                    // were reversed.
                    if (m_Animation.ISAnimationFinish(1))
                    {
                        Debug.Log("-----------Finish--------------");
                        m_isReverse = false;
                        m_Drain = 0;
                        _state = mode.NONE;
                        CheckForNextMenuState();
                    }
                }
                else if (m_Drain > m_startRevese)
                {
                    OnPlayReverse();
                }
                else
                {
                    m_Drain += Time.deltaTime;
                }
                break; 
        }
    }

    /// <summary>
    /// Set the initial condition for anim
    /// </summary>
    void OnReset()
    {
        OnTopBarDisable(true);
        _state = mode.PLAY_MODE;
        m_Animation.OnReset();
        GameManager l_gamemanager = GameManager.Instance;
        m_maxSunshineValue = ((LeagueManager)l_gamemanager.CurrentGameModeManager).GetTotalSunShineForLeagues();
        m_currentSunShineValue = l_gamemanager.CurrentFightMode.SunshineBonus;
        m_totalSunShineValue = (float)l_gamemanager.PlayerProfile.SunShine.Collected;
        // The counter starts at the total minus this fight's bonus; e.g. with 1200 collected and a
        // bonus of 200, it starts at 1000 and the HUD shows 1000/3000.
        float value = m_totalSunShineValue-m_currentSunShineValue;
        m_current = value;
        m_hudFillSprite.fillAmount = value / m_maxSunshineValue;
        m_fillStrite.fillAmount = 1;
        m_isDone = true;
        m_isReverse = false;
        m_Drain = 0;
        m_labelCalltoAction.StartCallToAction = false;
        m_sunShineChangeValue.text = m_current.ToString();
        m_outOffValue.text = "/" + m_maxSunshineValue;
        Debug.Log("current :  "+m_current);
    }

    void OnPlayReverse()
    {
        Debug.Log("-----------ReverseCall--------------");
        m_isReverse = true;
        m_isDone = false;
        m_Animation.playReverse(0);
        m_Animation.playReverse(1);
    }

    void CheckForNextMenuState()
    {
        OnTopBarDisable(false);
        if (GameManager.Instance.AchievementMgr.AchievementCount > 0)
        {
            ((MainMenuUIController)((SunshineAnimState)m_stateBase).MenuController).MenuManager.StateMachine.ChangeState(eMenuStates.ACHIEVEMENT_POPUP_SCREEN);
        }
        else
        {
            ((MainMenuUIController)((SunshineAnimState)m_stateBase).MenuController).MenuManager.StateMachine.ChangeState(eMenuStates.LEAGUE_SELECTION);
        }
    }
    //public method
    public void StartAnimation()
    {
        // The guard makes repeat calls do nothing; nothing in this class resets m_isStart.
        if (!m_isStart)
        {
            OnReset();
            m_Animation.ISPlayStart = true;
        }
        m_isStart = true;
    }

    void OnTopBarDisable(bool _flag)
    {
        for (int i = 0; i < m_disableObj.Length; i++)
        {
            // Objects without a HudTabButton are skipped.
            HudTabButton child = m_disableObj[i].GetComponent<HudTabButton>();
            if (child != null)
            {
                child.SetDisableColor(_flag);
            }
        }
    }
}
