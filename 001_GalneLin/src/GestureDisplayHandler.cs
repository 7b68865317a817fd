#region Using Directives

using Custom.UFE;
using I2.Loc;
using GalneLin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion Using Directives

#region Public Classes

/// <summary>
/// This class handles the moves direction/gestures displaying.
/// </summary>
public class GestureDisplayHandler : MonoBehaviour
{
    #region Public Variables

    public UIPlayTween m_playGrp1; // The first animation effect will play with this

    //
    public UIPlayTween m_playGrp2; // The second animation effect will play with this

    //
    public List<GestureObject> m_gestureObjects;

    public List<GestureObject> m_buttonObjects;

    public UIGrid m_grid;

    // Input pairs of the locked moves
    public ButtonPress[,] m_lockedMoves = new ButtonPress[3, 2];

    private List<GestureObject> m_activeObjects;

    #endregion Public Variables

    #region Private Variables

    private ButtonPress m_prevPressedButton;

    private ButtonPress m_lastPressedButton; // engine var :)

    // engine var :)
    // The amt of time before the last gesture can be cleared. ( as we dont have tweens that can tell us the exact moment.
    private float m_timeTillCombo = 0.0f;

    private bool m_isWaitingForACombo = false;
    private bool m_isShowingLockedCombo = false;
    // Sequence which will reset if put combo is ahead of this sequence.
    private ButtonPress[] m_allowedInputs;

    public GameObject m_commaObject; // Help with better displaying if required

    public GameObject m_bg;

    // Help with better displaying if required
    private LevelController m_levelController;

    private int m_fixedFrameIndex = 0;

    private int m_fixedFrameMaxCount = 0;
#endregion Private Variables

    #region Properties

    public bool IsEnabled { get; set; }

    #endregion Properties

    #region Public Functions

    /// <summary>
    /// Handles the gestures/buttons press incoming calls from the engine
    /// </summary>
    /// <param name="_engineBtnNam"></param>
    private void RegisterGesture(ButtonPress _engineBtnNam)
    {
        if (false == IsEnabled)
        {
            return;
        }

        // Remembered even when the display stays unchanged, so IsComboLocked and IsComboValid
        // compare against the latest engine input rather than the one that started the move.
        m_lastPressedButton = _engineBtnNam; // last pressed button
        
        // A locked pair is only detected while the combo window from LookForCombo is open; once
        // TimerForComboWait expires, a second press matching a locked pair is ignored here.
        if(IsComboLocked() && m_isWaitingForACombo)
        {
            ShowComboAsLocked(); // This combo has got some secret and locked inside
        }
    }

    /// <summary>
    /// Handles the moves call back from the engine
    /// </summary>
    /// <param name="_move"></param>
    private void RegisterMove(MoveInfo _move)
    {
        if (false == IsEnabled)
        {
            return;
        }

        // Moves with no button execution cannot be matched to a gesture, so the display is wiped
        // instead of keeping gestures that no longer match what the fighter is doing.
        if (null == _move.buttonExecution ||
                0 == _move.buttonExecution.Length)
        {
            ClearAll();
            return;
        }

        // Only moves whose first input equals the last pressed button are shown; moves triggered
        // some other way leave the display untouched.
        if (_move.buttonExecution[0] == m_lastPressedButton)
        {
            if (false == m_isWaitingForACombo)
            {
                // Stored before the combo window opens so IsComboLocked can pair it with the next
                // press.
                m_prevPressedButton = m_lastPressedButton;
                ShowPart1OfCombo(); // Always show the first part ( if available even if it has a combo/idle state move next )
                LookForCombo(_move); // Roll a combo (waiting combo for a defined time frame
            }
            else
            {

                // While waiting, a second press is shown only if it starts one of the moves
                // linkable from the first move; other presses are dropped silently.
                if (IsComboValid()) // Validate the combo ( if valid , show the second part of the combo )  //ID0007795, ID0003136
                {
                    ShowPart2OfCombo();
                }
            }
        }
    }

    #region Private Functions

    /// <summary>
    /// This sets the combo wait time after waiting for a duration defined which waits for the move to be linked
    /// </summary>
    /// <param name="_move"></param>
    private void LookForCombo(MoveInfo _move)
    {
        if (true == IsMoveLinked(_move))
        {
            // Frames left before the first frame link closes, e.g. activeFramesEnds 30 at
            // currentFrame 18 gives 12 frames of window.
            int activeFramesDiffLastFrameAndMaxFrame = _move.frameLinks[0].activeFramesEnds - _move.currentFrame;

            // A window that has already closed (zero or negative) opens no combo wait, so only the
            // first part stays visible until something clears it.
            if (0 < activeFramesDiffLastFrameAndMaxFrame)
            {
                FindAllowedInputsForCombo(_move);
                m_isWaitingForACombo = true;
                // Since waiting for change state takes around 1-2 frames sometimes, the execution buffer time is added as a margin.
                float actualWaitingDuration = ((float)activeFramesDiffLastFrameAndMaxFrame / (float)UFE.config.fps) *
                                              Time.timeScale +
                                             UFE.config.executionBufferTime;

                m_fixedFrameIndex = 0;
                m_fixedFrameMaxCount = activeFramesDiffLastFrameAndMaxFrame;
                // Both coroutines are stopped by name before restarting, so a new move never
                // leaves an older timer running that would clear or close the window early.
                StopCoroutine("Timer");
                StopCoroutine("TimerForComboWait");
                StartCoroutine("TimerForComboWait", actualWaitingDuration); // clear buttons
                // The full clear after 2 seconds runs independently of the shorter combo wait, so
                // the gestures stay on screen after the window closes.
                StartCoroutine("Timer", 2); // clear entire move
            }
        }
    }

    /// <summary>
    /// Collects the inputs that can link into a combo from this move
    /// </summary>
    /// <param name="_move"></param>
    private void FindAllowedInputsForCombo(MoveInfo _move)
    {
        // Only frameLinks[0] is read; links listed after the first are never offered as allowed
        // inputs.
        m_allowedInputs = new ButtonPress[_move.frameLinks[0].linkableMoves.Length];

        for (int i = 0; i < _move.frameLinks[0].linkableMoves.Length; i++)
        {
            // Only the first input of each linkable move is kept; each linkable move needs at
            // least one buttonExecution entry or this throws.
            m_allowedInputs[i] = _move.frameLinks[0].linkableMoves[i].buttonExecution[0];
        }
    }
    
    /// <summary>
    /// Starts a timer after which the combo will be cleared with next move or something
    /// if not added this timer, we wont be able to display move by move
    /// </summary>
    IEnumerator Timer(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);
        // ClearAll may return early for a locked pair that is not being shown, so this timer does
        // not always hide the gestures.
        ClearAll();
    }

    /// <summary>
    /// Timer which waits until maybe player has pressed the buton/combo
    /// </summary>
    IEnumerator TimerForComboWait(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);
        // Closing the window only stops second-part matching; gestures already shown remain until
        // Timer fires.
        m_isWaitingForACombo = false;
    }

    /// <summary>
    /// Returns true if the move is combo or not.
    /// </summary>
    /// <returns></returns>
    private bool IsMoveLinked(MoveInfo _moveToCheck)
    {
        if (_moveToCheck == null)
        {
            return false;
        }

        if (_moveToCheck.frameLinks != null &&
                _moveToCheck.frameLinks.Length > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether the button pressed is in combo or not.
    /// Returns true if the button pressed is matching in the links else false
    /// </summary>
    /// <returns></returns>
    private bool IsComboValid()
    {
        // m_allowedInputs is only filled by FindAllowedInputsForCombo, which runs before
        // m_isWaitingForACombo is set, so it is assigned whenever this is reached from
        // RegisterMove.
        for (int comboIndex = 0; comboIndex < m_allowedInputs.Length; comboIndex++)
        {
            if (m_allowedInputs[comboIndex] == m_lastPressedButton)
            {
                return true;
            }
        }

        return false;
    }
#endregion Private Functions

    /// <summary>
    /// First part will play during the first part of the move being executed so we dont want to keep it till the last
    /// part, we want to remove this combo still it gets finished to show a true experience. This is the most significant part
    /// with the linked moves, if we link slowly, also there is no worry.. :) Most users are used to play this way
    /// </summary>
    private void ShowPart1OfCombo()
    {
        // The first part always starts from an empty display, so leftovers from a previous move
        // never sit next to the new gesture.
        ClearAll();

        GameObject getObject = GetMeSomethingToShowForThis(m_lastPressedButton);

        if (null == getObject)
        {
            return;
        }

        var tweenComp = getObject.GetComponent<TweenPosition>();

        if(null != tweenComp)
        {
            // Group 2 marks this tween as the first-part slot; Part2AnimOver and
            // GestureObject.Clear set the group back to 0.
            tweenComp.tweenGroup = 2;
        }

        if (null != getObject)
        {
            // The first gesture sits left of centre so the second part and the comma can show
            // beside it.
            getObject.transform.localPosition = new Vector3(-84.0f, 0.0f, 0.0f);
            m_bg.SetActive(true);
            getObject.SetActive(true);
            m_playGrp1.Play(true);
        }
    }

    /// <summary>
    /// Iterative (part)
    /// </summary>
    private void ShowPart2OfCombo() // Combo gestures- example Button1_Tap + Button1_Tap = Button1_Tap_fast
    {
        // A successful second press ends the window and cancels both timers, then restarts only
        // the full clear so the pair stays visible for 2 seconds.
        m_isWaitingForACombo = false;
        StopCoroutine("Timer");
        StopCoroutine("TimerForComboWait");

        GameObject getObject = GetMeSomethingToShowForThis(m_lastPressedButton);

        if (null != getObject)
        {
            m_commaObject.SetActive(true);
            getObject.SetActive(true);
            m_playGrp1.Play(true);
        }

        StartCoroutine("Timer", 2.0f);
    }

    /// <summary>
    /// When we find a locked combo show it like this
    /// </summary>
    private void ShowComboAsLocked()
    {
        m_isWaitingForACombo = false;
        StopCoroutine("Timer");
        StopCoroutine("TimerForComboWait");

        GameObject getObject = GetMeSomethingToShowForThis(m_lastPressedButton);

        if (null != getObject)
        {
            m_commaObject.SetActive(true);
            getObject.SetActive(true);
            m_playGrp1.Play(true);
        }
        // Runs after the second gesture is activated so it is tinted too; only active objects get
        // the locked colour.
        ShowGesturesAsLocked();

        // Shows the localised locked label for player 1 in place of the move name.
        m_levelController.UIManager.IngameTextHandler.ChangeMoveName(Player.Player1, ScriptLocalization.Get("KEY_LOCKED"));
        StartCoroutine("Timer", 2);
        // Set after the display so that the next ClearAll, including the one from the restarted
        // Timer, is allowed to clear the locked pair.
        m_isShowingLockedCombo = true;
    }

    /// <summary>
    /// Clear all buttons
    /// </summary>
    public void ClearAll() // Clear all buttons
    {
        // While the last two inputs form a locked pair that has not been displayed yet, clearing
        // is skipped so that ShowComboAsLocked can still show both gestures.
        if (IsComboLocked() && false == m_isShowingLockedCombo)
        {
            return;
        }
        m_isShowingLockedCombo = false;
        m_isWaitingForACombo = false;
        m_commaObject.SetActive(false);
        m_bg.SetActive(false);

        // m_activeObjects is assigned in Init, so calling this before Init throws.
        foreach (GestureObject curr in m_activeObjects)
        {
            curr.Clear();
        }
    }

    #region Private Functions

    /// <summary>
    /// Will find the move combo which is locked and show the appropriate gestures with a different color
    /// </summary>
    public void ShowGesturesAsLocked()
    {
        foreach (GestureObject curr in m_activeObjects)
        {
            curr.ChangeActiveToColor();
        }
    }
#endregion Private Functions

    private GameObject GetMeSomethingToShowForThis(ButtonPress _buttonPressed)
    {
        foreach (GestureObject curr in m_activeObjects)
        {
            if (_buttonPressed == curr.m_gestureType)
            {
                // The first gesture entry of the matching type wins; it returns null when all of
                // its objects are still animating.
                return curr.GetAvailableObject();
            }
        }

        // No gesture entry for this button type; callers then skip the display.
        return null;
    }

        

    #endregion Public Functions

    #region MonoBehaviour Functions

    /// <summary>
    /// Init the variables and known all the locked moves
    /// </summary>
    /// <param name="_levelController"></param>
    public void Init(LevelController _levelController)
    {
        if (null != _levelController)
        {
            m_levelController = _levelController;
        }

        // When _levelController is null, the previously stored controller is used; without a
        // player 1 controller the component removes itself and never subscribes.
        if(null == m_levelController.P1Controller)
        {
            Destroy(this);
            return;
        }

        IsEnabled = true;
        // First Register for gestures from the engine callbacks
        m_levelController.P1Controller.CallBackOnInput += RegisterGesture;
        // Subscriptions are added on each Init call, so calling Init twice makes every input and
        // move register twice.
        m_levelController.P1Controller.CallBackOnMove += RegisterMove;

        // Reset Locked moves
        for (int index = 0; index < 3; index++)
        {
            // Back works as the empty value; GetButtonPressForInput also returns Back for inputs
            // it does not map, so unmapped locked moves fill their slots with it.
            m_lockedMoves[index, 0] = ButtonPress.Back;
            m_lockedMoves[index, 1] = ButtonPress.Back;
        }

        m_activeObjects = m_gestureObjects;
        // Init all gestures objects
        foreach (GestureObject currGesture in m_activeObjects)
        {
            currGesture.Init();
        }

        // Runs after the gesture objects are initialised and the locked table is reset, so unused
        // slots keep Back.
        KnowLockedMoves();

        // The saved flag is inverted: true means feedback is turned off, and the default false
        // leaves the display on.
        bool isEnabled = DataSaveUtility.Instance.GetBool("KEY_MOVE_FEEDBACK_FLAG", false);
        IsEnabled = !isEnabled;
    }

    public void Part1AnimOver() { }// Feature for further updates

    public void Part2AnimOver() // After both parts are over, reset the groups
    {
        // UITweener.current is only set while a tween callback is firing, so this is meant to be
        // called from a tween's finished event.
        UITweener.current.tweenGroup = 0;
    }

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
    }
#endregion MonoBehaviour Functions

    #region Private Functions

    /// <summary>
    /// Gathers information about locked moves of a zombie
    /// </summary>
    private void KnowLockedMoves()
    {
        /// <summary>
        /// Gathers all special attack moves
        /// Iterates through the entire list
        /// For each move- it will check whether or not this move is locked. If locked it will then collect the input sequence
        /// of all locked moves, this will make combos if required for parsing during each registration of moves.
        /// </summary>
        MoveInfoReturnType moveCollection = GameManager.Instance.MoveMgr.GetAllMovesForZombie(eAnimationClass.WEAPON_CLASS_NO_WEAPON,
                                                                                              GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie);
        List<BasicMove> specialMoves;
        int lockedMoveCounter = 0;
        // If the collection has no SECRET_ATTACK entry, specialMoves stays null and the loop below
        // throws.
        moveCollection.m_collection.TryGetValue(eMoveTypes.SECRET_ATTACK, out specialMoves);

        for (int moveIndex = 0; moveIndex < specialMoves.Count; moveIndex++)
        {
            // Locked moves with MAX as the second input are single presses and are skipped; at
            // most three two-step pairs are recorded.
            if( IsMoveLocked(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie,
                             specialMoves[moveIndex]) &&
                    eBasicInput.MAX != specialMoves[moveIndex].InputSequence[1]) // Which is not a single press
            {
                m_lockedMoves[lockedMoveCounter, 0] = GetButtonPressForInput(specialMoves[moveIndex].InputSequence[0]);
                m_lockedMoves[lockedMoveCounter, 1] = GetButtonPressForInput(specialMoves[moveIndex].InputSequence[1]);
                lockedMoveCounter++;

                // Stops at the array's first dimension of 3 so later locked moves cannot overflow
                // it.
                if(3 <= lockedMoveCounter) // Array current size is three
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns button press enum of an input enum
    /// </summary>
    /// <param name="_input"></param>
    /// <returns></returns>
    private ButtonPress GetButtonPressForInput(eBasicInput _input)
    {
        switch (_input)
        {
            case eBasicInput.TAP: return ButtonPress.Button1_Tap;
            case eBasicInput.SWIPE_DOWN: return ButtonPress.Button5_DownSwipe;
            case eBasicInput.SWIPE_LEFT: return ButtonPress.Button2_LeftSwipe;
            case eBasicInput.SWIPE_RIGHT: return ButtonPress.Button3_RightSwipe;
            case eBasicInput.SWIPE_UP: return ButtonPress.Button4_UpSwipe;
            default: return ButtonPress.Back;
        }
    }

    /// <summary>
    /// Check whether a move is locked or not
    /// </summary>
    /// <param name="a_zombie">The zombie</param>
    /// <param name="a_basicMove">The move</param>
    /// <returns></returns>
    private bool IsMoveLocked(Zombie a_zombie, BasicMove a_basicMove)
    {
        Dictionary<eAnimationMovesState, bool> lockList = GameManager.Instance.PlayerProfile.Inventory.ZombieMgr.GetLockListOfType(a_zombie.Type);
        // Moves missing from the lock list count as unlocked; otherwise the stored flag is
        // returned as it is.
        if (lockList.ContainsKey(a_basicMove.AnimationState))
        {
            if (lockList[a_basicMove.AnimationState] == true)
            {
                List<BasicMove> lockedMoveList = a_zombie.LockedMoveList;
                return lockList[a_basicMove.AnimationState];
            }
            else
            {
                return lockList[a_basicMove.AnimationState];
            }
        }
        return false;
    }

    // this loops through the stored Locked moves and checks if the current move being executed is a locked move, so
    // we can have visual difference such as making the gestures red
    private bool IsComboLocked()
    {
        // Matches on the exact ordered pair of the previous and the last press, e.g. Tap then Up
        // matches only a stored (Tap, Up) slot.
        for (int index = 0; index < m_lockedMoves.GetLength(0); index++)
        {
            // Slots still set to Back match only when both presses are Back.
            if ( m_lockedMoves[index, 0] == m_prevPressedButton && m_lockedMoves[index, 1] == m_lastPressedButton)
            {
                return true;
            }
        }
        return false;
    }
#endregion Private Functions
}
#endregion Public Classes
