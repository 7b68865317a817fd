/*
 * Counts a sunshine label up from zero to the player's collected amount and plays a custom
 * animation. It then moves the menu to the achievement popup if achievements are pending, or
 * otherwise to league selection. StartAnimation, called from Start, resets the counter and
 * schedules counting after m_startSUnshineIncreasingAfter seconds, and Update then adds one per
 * frame. Outside the first-time flow the animation starts at once; in that flow, OnEnable instead
 * hooks playAnimation to OnSunshineDone, which OnDisable clears.
 */
using UnityEngine;
using System;
using GalneLin;

public class SunShineAnimStateController : UIControllerBase
{
    [SerializeField] SunshineMeter m_sunshineMeter;
    [SerializeField] UILabel m_labSunshineValue;
    [SerializeField] AnimationsCustom m_customAnim;

    [SerializeField] GameObject m_sunShineRoot;

    public Action OnSunshineDone;
    float m_currentSunShineValue;
    float m_maxSunshineValue;
    float m_playerSunshine;
    float m_startSUnshineIncreasingAfter = 1.2f;
    bool m_isStartSunshineIncrease = false;

    void Start()
    {
        StartAnimation();
    }

    void OnEnable()
    {
        if (GameManager.Instance.ISSunshineFTUE)
            OnSunshineDone += playAnimation; 
    }

    void OnDisable()
    {
        if (OnSunshineDone != null)
        {
            OnSunshineDone = null;
        }
    }

    public void StartAnimation()
    {
        GameManager l_gamemanager = GameManager.Instance;

        // Same LeagueManager cast as in the top bar; the max and player totals are read fresh on
        // every call.
        m_maxSunshineValue = ((LeagueManager)l_gamemanager.CurrentGameModeManager).GetTotalSunShineForLeagues();
        m_currentSunShineValue = 0;
        m_playerSunshine = (float)l_gamemanager.PlayerProfile.SunShine.Collected;

        m_sunshineMeter.SetSunShine = 0.0001f;
        SetSunshineText();
        if (!GameManager.Instance.ISSunshineFTUE)
            playAnimation();
        Debug.Log(GameManager.Instance.ISSunshineFTUE + " " + m_customAnim.CallBackOnDone);
        m_isStartSunshineIncrease = false;
        // Invoked by name, so the method must keep the name IncreaseSunShine.
        Invoke("IncreaseSunShine", m_startSUnshineIncreasingAfter);
    }

    void OnAnimationDone()
    {
        CheckForNextMenuState();
    }

    void playAnimation()
    {
        m_sunShineRoot.SetActive(true);
        m_customAnim.Reset();
        m_customAnim.PlayAnimation();
        Debug.Log(GameManager.Instance.ISSunshineFTUE);
        // The completion callback is set after PlayAnimation starts, and it leads to
        // CheckForNextMenuState.
        m_customAnim.CallBackOnDone = OnAnimationDone;
    }

    void IncreaseSunShine()
    {
        m_isStartSunshineIncrease = true;
        m_sunshineMeter.SetSunShine = 0.5f;
    }

    void Update()
    {
        if (m_isStartSunshineIncrease)
        {
            m_currentSunShineValue++;
            // Counting stops once the value passes the player's total, and the overshoot is never
            // shown: for a total of 3 the label shows 1, 2, 3 and then stops on the fourth frame.
            if (m_currentSunShineValue > m_playerSunshine)
                m_isStartSunshineIncrease = false;
            else
                SetSunshineText();
        }
    }

    void SetSunshineText()
    {
        m_labSunshineValue.text = m_currentSunShineValue + " / " + m_maxSunshineValue;
    }

    void CheckForNextMenuState()
    {
        // m_stateBase must be a SunshineAnimState whose MenuController is a MainMenuUIController,
        // or the casts throw.
        if (GameManager.Instance.AchievementMgr.AchievementCount > 0)
        {
            ((MainMenuUIController)((SunshineAnimState)m_stateBase).MenuController).MenuManager.StateMachine.ChangeState(eMenuStates.ACHIEVEMENT_POPUP_SCREEN);
        }
        else
        {
            ((MainMenuUIController)((SunshineAnimState)m_stateBase).MenuController).MenuManager.StateMachine.ChangeState(eMenuStates.LEAGUE_SELECTION);
        }
    }
}
