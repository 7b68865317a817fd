/*
 * Runs one tutorial step that teaches a gesture attack. It shows a prompt with a "(done/total)"
 * counter, replays a swipe-arrow or two-finger-tap hint on a timer, and enables the input names
 * for the configured direction. Update drives a GesturePhase state machine. Start builds the table
 * of moves that count and, after m_PhaseStartDelay, enters MESSAGE2. CompleteGestureInput and the
 * button click push the state to PLAY1_DONE or PLAY2_DONE, and OnCheckAttackList counts each
 * listed move at most once toward m_TotalPlay. Once the count is met, MESSAGE3 and FINISH wait on
 * texture animations and then call EndPhase after a delay.
 */
using UnityEngine;
using System.Collections.Generic;
using Custom.UFE;

public class BasicAttack : FtuePhaseBase
{

    #region INSPECTOR_VARS
    [SerializeField]
    private InGameFtueManager m_inGameFtue = null;

    [SerializeField]
    private SwipArrow m_swipArrow = null;

    [SerializeField]
    private FtueTap m_ftueTap = null;

    [SerializeField]
    private MessageWith2Label[] m_messageWithLabel = null;
    
    [SerializeField]
    private MessageTexture m_messageWithTexture = null;

    /// <summary>
    /// Seconds between hint replays in GESTURE_PLAY. m_GTime starts at REPEAT_TIME - 0.5, so with
    /// the default 2 it starts at 1.5 and the first hint shows about half a second after the
    /// prompt.
    /// </summary>
    [SerializeField]
    private float REPEAT_TIME = 2f;

    [SerializeField]
    private GameObject m_buttonClick = null;

    /// <summary>
    /// Chooses the gesture being taught. It sets the hint widget and enabled inputs in
    /// OnSetGesturePlay, the move table in AddToAttackList, which label MESSAGE2 shows, and the end
    /// delay. CompleteGestureInput ignores gestures with any other direction.
    /// </summary>
    [SerializeField]
    private SWIP_ARROW_DIRCTION _dirction;

    /// <summary>
    /// Number of counted moves needed to reach MESSAGE3. AddToAttackList overwrites it from a
    /// configured variable for LEFT, DOWN_DOWN and RIGTH_LEFT.
    /// </summary>
    [SerializeField]
    private int m_TotalPlay = 3;

    /// <summary>
    /// Texture animation index that AttacllistAnim plays forward. FINISH waits for it to finish
    /// before playing m_messageEnableIndex.
    /// </summary>
    [SerializeField]
    private int m_attacklistDisableIndex = 0;

    [SerializeField]
    private int m_messageEnableIndex = 0;

    /// <summary>
    /// Delay in seconds before setState moves the machine out of NONO into MESSAGE2.
    /// </summary>
    [SerializeField]
    private float m_PhaseStartDelay = 0.1f;


    #endregion

    #region MEMBER_VARS
    /// <summary>
    /// Label message currently on screen, or null. DisableMessage hides it and clears this field.
    /// </summary>
    private MessageWith2Label m_currentMessage = null;

    private GesturePhase m_state = GesturePhase.NONO;

    /// <summary>
    /// Time accumulated since the last hint replay.
    /// </summary>
    private float m_GTime = 0f;

    /// <summary>
    /// True while the first gesture is still awaited. It gates hint replays and the
    /// first-completion branches of CompleteGestureInput, and PLAY1_DONE clears it.
    /// </summary>
    private bool m_isGestureNotDone = false;

    /// <summary>
    /// Texture animation to play next. It comes from the completed gesture's index, or is 2 for a
    /// two-finger tap; PLAY2_DONE plays it only for values 2 to 6.
    /// </summary>
    private int m_animIndex = 4;

    /// <summary>
    /// Button clicks so far. The first click maps to PLAY1_DONE and the second to PLAY2_DONE.
    /// </summary>
    private int m_clickCount = 0;

    /// <summary>
    /// Progress shown as "(m_playCount/m_TotalPlay)" and compared with m_TotalPlay. Both a new
    /// listed move and a button click raise it.
    /// </summary>
    private int m_playCount = 0;

    private eAnimationMovesState m_aminMove;

    /// <summary>
    /// Moves that count toward progress. Each entry carries a performed flag, so repeating the same
    /// move adds nothing.
    /// </summary>
    private Dictionary<eAnimationMovesState, FtueAttackList> m_AttlackList = null;
    #endregion

    #region ENUMS
    public enum GesturePhase
    {
        NONO,
        MESSAGE1,
        GESTURE_PLAY,
        PLAY1_DONE,
        MESSAGE2,
        PLAY2,
        PLAY2_DONE,
        MESSAGE3,
        FINISH
    }
    #endregion

    protected override void Start()
    {
        // The dictionary must exist before AddToAttackList, which clears it and fills it.
        m_AttlackList = new Dictionary<eAnimationMovesState, FtueAttackList>();

        // Every label entry is reset without a null check, so the array must be assigned; the
        // other widgets are optional.
        for (int i = 0; i < m_messageWithLabel.Length; i++)
        {
            m_messageWithLabel[i].OnReset();
        }

        if (m_messageWithTexture != null)
        {
            m_messageWithTexture.OnReset();
        }

        if (m_swipArrow != null)
        {
            m_swipArrow.OnReset();
        }

        if (m_ftueTap != null)
        {
            m_ftueTap.OnReset();
        }

        AddToAttackList(_dirction);

        m_clickCount = 0;
        // Until setState runs, the state stays NONO, which no case handles, so Update does nothing
        // but call the base.
        Invoke("setState", m_PhaseStartDelay);
        base.Start();
    }

    void setState()
    {
        m_state = GesturePhase.MESSAGE2;
    }

    protected override void Update()
    {
        switch (m_state)
        {
            // When a message is still shown, this takes two frames: the first hides it and the
            // second shows label 0 and starts GESTURE_PLAY.
            case GesturePhase.MESSAGE1:
                if (m_currentMessage != null)
                {
                    DisableMessage();
                }
                else
                {
                    m_currentMessage = m_messageWithLabel[0];
                    OnShowMessage();
                    m_isGestureNotDone = true;
                    m_GTime = REPEAT_TIME - 0.5f;
                     m_state = GesturePhase.GESTURE_PLAY;
                }
             
                break;
            // Replays the hint every REPEAT_TIME seconds until a gesture completes. With
            // REPEAT_TIME 2 and a start of 1.5, the hint fires once m_GTime passes 2; the timer
            // resets to 0, and the next hint follows about 2 s later.
            case GesturePhase.GESTURE_PLAY:
                if (m_isGestureNotDone)
                {
                    if (m_GTime > REPEAT_TIME)
                    {
                        OnSetGesturePlay();
                        m_GTime = 0;
                    }
                    else
                    {
                        m_GTime += Time.deltaTime;
                    }
                }
               
                break;
            // Stops hint replays. A two-finger tap plays its animation and goes straight to
            // MESSAGE3. Other gestures go to PLAY2 while moves remain: with m_TotalPlay 3, the
            // first counted move leaves m_playCount at 1, so the state is PLAY2.
            case GesturePhase.PLAY1_DONE:
                m_isGestureNotDone = false;
                m_aminMove = eAnimationMovesState.none;
                if (_dirction == SWIP_ARROW_DIRCTION.TAP_2FINGER)
                {
                    m_messageWithTexture.Play(m_animIndex);
                    m_state = GesturePhase.MESSAGE3;
                }
                else if (m_playCount < m_TotalPlay)
                {
                    m_state = GesturePhase.PLAY2;
                }
                else
                {
                    m_state = GesturePhase.MESSAGE3;
                }
                break;
            // The two-finger tap uses label 0 and every other direction uses label 1, so swipe
            // phases need at least two label entries.
            case GesturePhase.MESSAGE2:
                if (_dirction == SWIP_ARROW_DIRCTION.TAP_2FINGER )
                {
                    m_currentMessage = m_messageWithLabel[0];
                }
                else
                {
                    m_currentMessage = m_messageWithLabel[1];
                }
                OnShowMessage();

                if (m_messageWithTexture != null)
                {
                    m_messageWithTexture.gameObject.SetActive(true);
                    m_messageWithTexture.PlayAnimation();
                }

                m_isGestureNotDone = true;

               m_GTime = REPEAT_TIME - 0.5f;
                
                m_state = GesturePhase.GESTURE_PLAY;
                break;
            // Idle here; CompleteGestureInput moves to PLAY2_DONE when a new listed move arrives.
            case GesturePhase.PLAY2:
                break;
            case GesturePhase.PLAY2_DONE:
                // Only indices 2 to 6 are played; other gesture indices still advance the count.
                if (m_animIndex > 1 && m_animIndex < 7)
                {
                    m_messageWithTexture.Play(m_animIndex);
                } 
                
                if (m_playCount < m_TotalPlay)
                {
                    m_state = GesturePhase.PLAY2;
                }
                else
                {
                    m_state = GesturePhase.MESSAGE3;
                }
                break;
            // Waits for the gesture animation to finish. Setting NONO straight away keeps
            // AttacllistAnim from being scheduled on every frame during its 0.5 s delay.
            case GesturePhase.MESSAGE3:

                if (m_messageWithTexture.GetAnimation.ISAnimationFinish(m_animIndex))
                {
                    Invoke("AttacllistAnim",0.5f);
                    m_state = GesturePhase.NONO;
                }
                break;
            case GesturePhase.FINISH:
                    // Plays m_messageEnableIndex once m_attacklistDisableIndex is done. The phase
                    // ends 3 s later for the two-finger tap and 1 s later otherwise.
                    if (m_messageWithTexture.GetAnimation.ISAnimationFinish(m_attacklistDisableIndex))
                    {
                        m_messageWithTexture.GetAnimation.playForward(m_messageEnableIndex,true);
                        if (_dirction == SWIP_ARROW_DIRCTION.TAP_2FINGER)
                        {
                            Invoke("EndPhase", 3);
                        }
                        else
                        {
                            Invoke("EndPhase", 1);
                        }
                        m_state = GesturePhase.NONO;
                    }
                break;
        }

        base.Update();
    }

    /// <summary>
    /// Runs by name from MESSAGE3. It starts the m_attacklistDisableIndex animation that FINISH
    /// polls.
    /// </summary>
    void AttacllistAnim()
    {
        m_messageWithTexture.GetAnimation.playForward(m_attacklistDisableIndex, true);
        m_state = GesturePhase.FINISH;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnEnable()
    {
        // Turns the player's inputs on and subscribes the button. OnDisable removes the same
        // handler, so enabling repeatedly does not stack subscriptions.
        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableDisableAllInputs(true);
        UIEventListener.Get(m_buttonClick).onClick += OnButtonClick;
        base.OnEnable();
    }
    protected override void OnDisable()
    {
        UIEventListener.Get(m_buttonClick).onClick -= OnButtonClick;
        base.OnDisable();
    }
    public override void OnLeave()
    {
        base.OnLeave();
    }

    public override void OnResetDefault()
    {
        base.OnResetDefault();
    }

    /// <summary>
    /// Stores the end callback in the inherited field without calling the base implementation.
    /// </summary>
    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
    {
        m_onEnd = a_onEnd;
    }

    public override void SetThisPhase()
    {
        base.SetThisPhase();
    }
    
   public override void OnTap()
    {
        base.OnTap();
    }

    protected override void EndPhase()
    {
        // Hides any label still visible before the base ends the phase.
        DisableMessage();
       
        base.EndPhase();
    }

    private void OnShowMessage()
    {
        if (m_currentMessage != null)
        {
            // Refreshes the counter text before showing; for example, m_playCount 1 and
            // m_TotalPlay 3 give "(1/3)".
            m_currentMessage.SetGestureCount = "(" + m_playCount + "/" + m_TotalPlay + ")";
            m_currentMessage.gameObject.SetActive(true);
            m_currentMessage.OnReset();
            m_currentMessage.PlayAnimation();
        }
    }

    private void DisableMessage()
    {
        if (m_currentMessage != null)
        {
            m_currentMessage.gameObject.SetActive(false);
            m_currentMessage = null;
        }
    }

    /// <summary>
    /// The first click acts like the first completed gesture and the second like a counted
    /// follow-up; later clicks only raise the counters. Each click raises m_playCount directly,
    /// without going through the attack table.
    /// </summary>
    private void OnButtonClick(GameObject _obj)
    {
        Debug.Log("Count  : " + m_clickCount);
        if (m_clickCount == 0)
        {
            m_state = GesturePhase.PLAY1_DONE;
        }
        if (m_clickCount == 1)
        {
            m_state = GesturePhase.PLAY2_DONE;
        }

        m_playCount++;
        m_clickCount++;
    }

    private void OnSetGesturePlay()
    {
        // Resets the timer so the next replay waits a full REPEAT_TIME.
        m_GTime = 0f;

        switch (_dirction)
        {
            case SWIP_ARROW_DIRCTION.LEFT:
            case SWIP_ARROW_DIRCTION.DOWN_DOWN:
            case SWIP_ARROW_DIRCTION.RIGTH_LEFT:
            case SWIP_ARROW_DIRCTION.UP:
                if (m_swipArrow != null)
                {
                    m_swipArrow.SetState(_dirction);

                    // LEFT, DOWN_DOWN and RIGTH_LEFT each record the move being demonstrated. UP
                    // enables swipe-up input but leaves m_aminMove unchanged.
                    if (_dirction == SWIP_ARROW_DIRCTION.LEFT)
                    {
                        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button2_SwipeLeft");
                        m_aminMove = eAnimationMovesState.basicAttack_1;
                    }
                    else if (_dirction == SWIP_ARROW_DIRCTION.DOWN_DOWN)
                    {
                        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button5_SwipeDown");
                        m_aminMove = eAnimationMovesState.comboAttack_4;
                    }
                    if (_dirction == SWIP_ARROW_DIRCTION.RIGTH_LEFT)
                    {
                        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button2_SwipeLeft");
                        
                        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button3_SwipeRight");
                        m_aminMove = eAnimationMovesState.comboAttack_5_ShortCinematic;
                    }
                    if (_dirction == SWIP_ARROW_DIRCTION.UP)
                    {
                        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button4_SwipeUp");
                    }
                }
                break;
            // DOWN_LEFT uses m_swipArrow without a null check, so it must be assigned for this
            // direction.
            case SWIP_ARROW_DIRCTION.DOWN_LEFT:
                m_swipArrow.SetState(SWIP_ARROW_DIRCTION.DOWN_LEFT);
                m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button5_SwipeDown");
                m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button3_SwipeRight");
                m_aminMove = eAnimationMovesState.comboAttack_10;
                break;
            case SWIP_ARROW_DIRCTION.TAP_2FINGER:
                if (m_ftueTap != null)
                {
                    m_ftueTap.SetState(_dirction);

                    if (_dirction == SWIP_ARROW_DIRCTION.TAP_2FINGER)
                    {
                        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableInput("P1Button8_TwoFingerHold");
                        m_aminMove = eAnimationMovesState.blockingHighHit;
                    }

                }
                break;
            default:
                break;
        }
    }

    public void CompleteGestureInput(SWIP_ARROW_DIRCTION _dir, eAnimationMovesState _move, int _index)
    {
        // Gestures are ignored while this object is inactive or when they belong to another
        // direction.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (_dir != _dirction ) return;

        // The first-gesture path needs the arrow hint to have finished. The animation plays only
        // when the move is new and listed; an unlisted move still reaches PLAY1_DONE but is not
        // counted.
        if (m_swipArrow != null && m_swipArrow.IsFinish && m_isGestureNotDone)
        {
            m_state = GesturePhase.PLAY1_DONE;
            m_animIndex = _index;

            if (OnCheckAttackList(_move))
            {
                m_messageWithTexture.Play(m_animIndex);
            }
        }

        // For the tap hint, the block event is logged and animation 2 is used.
        if (m_ftueTap != null && m_ftueTap.IsFinish && m_isGestureNotDone)
        {
            m_animIndex = 2;
            m_state = GesturePhase.PLAY1_DONE;
            AnalyticsEventHandler.FtueBlock();
        }


        // Only reached during PLAY2, because the branches above set PLAY1_DONE. A new listed move
        // advances to PLAY2_DONE, while a repeated or unlisted one leaves the state at PLAY2.
        if (m_state == GesturePhase.PLAY2)
        {
            m_animIndex = _index;
            if (OnCheckAttackList(_move))
            {
                m_state = GesturePhase.PLAY2_DONE;
            }
        }
    }

    /// <summary>
    /// Returns true only for a listed move not yet performed. It marks the move, raises
    /// m_playCount, updates the label and logs the move's two tags. For LEFT, a first basicAttack_1
    /// gives true and moves the count from 0 to 1; a second basicAttack_1 gives false. An empty
    /// table, as for DOWN_LEFT and TAP_2FINGER, always gives false.
    /// </summary>
    bool OnCheckAttackList(eAnimationMovesState _move)
    {
        bool result = false;
        if (m_AttlackList != null && m_AttlackList.ContainsKey(_move))
        {
            result = m_AttlackList[_move].m_isPerformed;

            if(result == false)
            {
                m_playCount++;
                if (m_currentMessage != null)
                {
                    m_currentMessage.SetGestureCount = "(" + m_playCount + "/" + m_TotalPlay + ")";
                }
                m_AttlackList[_move].m_isPerformed = true;
                result = true;

                FtueAttackList list = m_AttlackList[_move];
                AnalyticsEventHandler.FtueTripple((list.m_param)+""+m_playCount, (list.m_param2)+"", _move+"");

            }
            else
            {
                result = false;
            }
        }
        return result;
    }

    void AddToAttackList(SWIP_ARROW_DIRCTION a_dirction)
    {
        // The manager flag is cleared first and set again only for LEFT.
        m_inGameFtue.ISBasicAttackTutorial = false;

        m_AttlackList.Clear();

        switch (a_dirction)
        {
            case SWIP_ARROW_DIRCTION.LEFT:

                m_AttlackList.Add(eAnimationMovesState.basicAttack_1, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Light, FtueAttackList.eRgaAttackNames.Swipe));
                m_AttlackList.Add(eAnimationMovesState.basicAttack_2, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Light, FtueAttackList.eRgaAttackNames.Swipe));
                m_AttlackList.Add(eAnimationMovesState.basicAttack_3, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Light, FtueAttackList.eRgaAttackNames.Swipe));
                 m_AttlackList.Add(eAnimationMovesState.basicAttack_4, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Light, FtueAttackList.eRgaAttackNames.Swipe));
                m_AttlackList.Add(eAnimationMovesState.basicAttack_6, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Light, FtueAttackList.eRgaAttackNames.Tap));
                // FTUE
                m_inGameFtue.ISBasicAttackTutorial = true;
                // The configured count is parsed with a second argument of 0. DOWN_LEFT and
                // TAP_2FINGER keep the inspector value and an empty table.
                m_TotalPlay = Utility.ParseStrToInt(ZalreLia.PluginsManager.GetVariableValue("ftueLightAttCount"), 0);
                break;
            case SWIP_ARROW_DIRCTION.DOWN_DOWN:
                m_AttlackList.Add(eAnimationMovesState.comboAttack_4, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Medium, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_1, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Medium, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_2, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Medium, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_3, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Medium, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_9, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Medium, FtueAttackList.eRgaAttackNames.TapTwice));
                m_TotalPlay = Utility.ParseStrToInt(ZalreLia.PluginsManager.GetVariableValue("ftueMedAttCount"), 0);
                break;
            case SWIP_ARROW_DIRCTION.RIGTH_LEFT:
                m_AttlackList.Add(eAnimationMovesState.comboAttack_6_Projectile, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Heavy, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_5_ShortCinematic, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Heavy, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_7_CinematicBite, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Heavy, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_AttlackList.Add(eAnimationMovesState.comboAttack_8_KnockDown, new FtueAttackList(false, FtueAttackList.eRgaAttackNames.Heavy, FtueAttackList.eRgaAttackNames.SwipTwice));
                m_TotalPlay = Utility.ParseStrToInt(ZalreLia.PluginsManager.GetVariableValue("ftueHeavyAttCount"), 0);
                break;
            case SWIP_ARROW_DIRCTION.DOWN_LEFT:
                break;
            case SWIP_ARROW_DIRCTION.TAP_2FINGER:
                break;
            default:
                break;
        }

    }
}
