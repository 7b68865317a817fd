/*
 * Base MonoBehaviour for a fighting character. It holds references to the UFE control, physics,
 * move-set and input scripts, the level controller and the helper managers, and most of these are
 * assigned from outside through the property setters. MyInitializationDone must run after
 * MyControlScript and LvlController are set, because it builds the state monitor and observer and
 * then notifies the level controller. Each Update ticks the active boosts and passive lists, then
 * runs an offscreen watchdog. The watchdog only works once SetVisible has cached the body
 * renderer. Button input from UFE or the AI goes through MyVirtualInputPressed, which fires
 * CallBackOnInput and dispatches to empty virtual hooks for derived classes to override.
 */
using System;

using UnityEngine;

using Custom.UFE;
using GalneLin;

[Serializable]
public class CharacterController : MonoBehaviour
{
	//Player Type
	protected Player m_ePlayerType;

	//refernce to asset makers
	protected ZombieAssetMaker	m_MyAssetMaker;
	protected AbstractZombieConfig m_ZombieConfig;

	protected LevelController 	m_LevelController;

	//References to all scripts in UFE
	protected AbstractInputController	    m_MyInputController;
	/// <summary>
	/// Assigned from outside and dereferenced without null checks by MyInitializationDone, the
	/// intro hooks and the visibility setters, so it must be set before any of them run.
	/// </summary>
	protected ControlsScript 				m_MyControlScript;
	protected PhysicsScript 				m_MyPhysicsScript;
    protected MoveSetScript                 m_MyMoveSetScript;

	//references to other helper classes
	protected CharacterStateMonitor 	    m_stateMonitor;
	protected HealthManager				    m_healthManager;
	protected GaugeManager  				m_gaugeManager;
	protected Observer						m_observer;
	protected BoostManager					m_BoostMgr;
	protected VFXHandler					m_vfxhandler;
	protected AudioSFXControllerInGame     	m_sfxController;

	/// <summary>
	/// Cleared in Start and otherwise only changed through IsTimerWin.
	/// </summary>
	protected bool m_bTimerWin;
	//references to AI script.
	public Brain Brain { get; set; }

    //references to controllers
    public AbstractZombieConfig MyZombieConfig
    {
        get { return m_ZombieConfig; }
        set { m_ZombieConfig = value; }
    }
    public ZombieAssetMaker MyAssetMaker
    {
        get { return m_MyAssetMaker; }
        set { m_MyAssetMaker = value; }
    }

//references to controllers
    public Player MyPlayerType
	{
		get { return m_ePlayerType; }
		set { m_ePlayerType = value; }
	}

	public LevelController LvlController
	{
		get { return m_LevelController; }
		set { m_LevelController = value; }
	}

	public AbstractInputController MyInputController
	{
		get { return m_MyInputController; }
        set { m_MyInputController = value; }
    }

	public ControlsScript MyControlScript
	{
		get { return m_MyControlScript; }
		set { m_MyControlScript = value; }
	}

	public PhysicsScript MyPhysicsScript
	{
		get { return m_MyPhysicsScript; }
		set { m_MyPhysicsScript = value; }
	}

    public MoveSetScript MyMoveSetScript
    {
        get { return m_MyMoveSetScript; }
        set { m_MyMoveSetScript = value; }
    }

    public CharacterStateMonitor MyStateMonitor
	{
		get { return m_stateMonitor; }
		set { m_stateMonitor = value; }
	}

	public Observer MyObserver
	{
		get { return m_observer; }
		set { m_observer = value; }
	}

	public BoostManager MyBoostMgr
	{
		get { return m_BoostMgr; }
		set { m_BoostMgr = value; }
	}

	public VFXHandler MyVFXHandler
	{
		get { return m_vfxhandler; }
		set { m_vfxhandler = value; }
	}

	public AudioSFXControllerInGame MySFXController
	{
		get { return m_sfxController; }
		set { m_sfxController = value; }
	}

	public HealthManager HealthMgr
	{
		get { return m_healthManager; }
	}

	public GaugeManager GaugeMgr
	{
		get { return m_gaugeManager; }
	}

    /// <summary>
    /// True = this controller has won by Time Win.
    /// 
    /// </summary>
	public bool IsTimerWin
	{
		get	{ return m_bTimerWin; }
		set	{ m_bTimerWin = value; }
	}

    /// <summary>
    /// Monobehaviour start method.
    /// </summary>
    protected virtual void Start()
    {
		m_bTimerWin = false;
		// HealthMgr and GaugeMgr have getters only, so these protected setters are the only way to
		// assign them; they stay null if the GameObject lacks the component.
		SetHealthManager ( gameObject.GetComponent<HealthManager>() );
		SetGaugeManager ( gameObject.GetComponent<GaugeManager>() );
        // Starts the offscreen watchdog from zero timers and cleared flags.
        Reset();
    }

    /// <summary>
    /// Monobehaviour update methodl.
    /// </summary>
    protected virtual void Update()
    {
        // Only the boost slots and the passive list are null-checked, so MyBoostMgr,
        // MyZombieConfig and its MyZombie must be assigned before the first frame.
        if (MyBoostMgr.CurrentNormalBoost != null)
            MyBoostMgr.CurrentNormalBoost.Update();

        if (MyBoostMgr.CurrentSPBoost != null)
            MyBoostMgr.CurrentSPBoost.Update();

        if (MyZombieConfig.MyZombie.ActivePassiveLists != null)
        {
            for (int i = 0; i < MyZombieConfig.MyZombie.ActivePassiveLists.Count; ++i)
                MyZombieConfig.MyZombie.ActivePassiveLists[i].Update();
        }
        // The watchdog runs after boosts and passives have been ticked for this frame.
        MyUpdate();
		
    }

	/// <summary>
    /// Monobeahviour FixedUpdate method update
    /// Order of execution for a MonoBehaviour:1 - Script loaded2 - Awake3 - OnEnable4 - Start5 - 
    /// FixedUpdate6 - Update7 - yield WaitForEndOfFrame8 - LateUpdate9 - OnGUIonRenderObjectOnWillRenderObjectOnPreCullOnPreRenderOnBecameVisible /OnBecameInvisibleOnTriggerEnter/ OnTriggerExit/ OnTriggerStay
    /// OnCollisionEnter/ OnCollisionStay /OnCollisionExit buttons events RenderImage OnDrawGizmos10 - yield WaitForEndOfFrame11 - OnDisable12 - OnDestroy
    /// </summary>
	protected virtual void FixedUpdate()
    {
    }

    /// <summary>
    /// Monobehaviour LateUpdate method.
    /// </summary>
    protected virtual void LateUpdate()
    {
		// The monitor exists only after MyInitializationDone, so LateUpdate does nothing before
		// then.
		if (null != m_stateMonitor)
		{
			m_stateMonitor.LateUpdate();
		}
    }
    
    /// <summary>
    /// Monobehaviour OnDestroy method.
    /// </summary>
    protected virtual void OnDestroy()
    {
    }

    public virtual void MyInitializationDone()
    {
		// Each call replaces any earlier monitor and observer with fresh instances built from the
		// current MyControlScript.
		m_stateMonitor = new CharacterStateMonitor(MyControlScript);
		m_observer = new Observer(this);

		// The VFX handler is searched in children and the SFX controller only on this GameObject;
		// either may be absent, in which case it is simply not initialised.
		MyVFXHandler = gameObject.GetComponentInChildren<VFXHandler>();
		if (null != MyVFXHandler)
		{
			MyVFXHandler.Init(MyControlScript);
		}

		MySFXController = gameObject.GetComponent<AudioSFXControllerInGame> ();
		if (null != MySFXController)
		{
			MySFXController.Init(this);
		}

        // Called last, so the level controller is told only once this character's helpers are
        // ready.
        LvlController.IsDoneLoadingCharacters();
    }

    public virtual void MyIntroFinish()
    {
		// Intro finish and skip do the same thing: they enable the ControlsScript reached through
		// opControlsScript and activate its character object.
		MyControlScript.opControlsScript.enabled = true;
		MyControlScript.opControlsScript.character.SetActive(true);
    }

    public virtual void MyIntroSkipped()
    {
		MyControlScript.opControlsScript.enabled = true;
		MyControlScript.opControlsScript.character.SetActive(true);
    }

    public virtual void ILose()
    {
    }

    public virtual void IWin()
    {
    }

	public virtual void MyWinFinish()
	{
		// The state check makes repeated calls harmless, because the result screen state is
		// entered only once.
		if (LvlController.CurrentInGameFightMode.CurrentStateId != eInGameStates.RESULT_SCREEN)
		{
			LvlController.CurrentInGameFightMode.SetStateResultScreen();
		}
	}

	public virtual void GameTimerEnded()
	{
		HealthMgr.GameTimerEnded();
	}

    public virtual void MySpecialMove1Start()
    {
    }

    public virtual void MySpecialMove1End()
    {
    }

    public virtual void MySpecialMove1Cancelled()
    {
    }

    public virtual void MySpecialMove2Start()
    {
    }

    public virtual void MySpecialMove2End()
    {
    }

    public virtual void MySpecialMove2Cancelled()
    {
    }

    public virtual void MySpecialMove3Start()
    {
    }

    public virtual void MySpecialMove3End()
    {
    }

    public virtual void MySpecialMove3Cancelled()
    {
    }

    public virtual void MyProjectileFirstHit()
    {
    }

	public virtual void MyRipOffAnimationDone()
    {
    }

	public virtual void MySunShineAnimationStart()
	{
	}

	public virtual void MySunshineAnimationDone()
	{
	}

    public virtual void PlayWinAfterRipOff()
    {
    }

	public virtual void MyEndGameKnockDownSequenceDone()
	{
		Debug.Log(transform.name + " knockDown part2 completed");
	}

	//virtual method. The derived classes will implemenet the functionality.
	public virtual void GetHitNormal()
	{
    }

    public virtual void GetHitBlocking()
    {
    }

    public virtual void QTE_ShowNextInputDirn(InputReferences a_inputRef, float a_disableDur)
    {
    }
    public virtual void QTE_HideNextInputDirn()
    {
    }

    /// <summary>
    /// Cached by SetVisible and also used as the watchdog gate: MyUpdate returns at once while this
    /// is null.
    /// </summary>
    private SkinnedMeshRenderer m_meshRenderer;
    public void SetVisible(bool a_visibleStatus)
	{
		// The character transform must have direct children named "body" and "head", each carrying
		// a SkinnedMeshRenderer.
		m_meshRenderer = MyControlScript.character.transform.FindChild("body").GetComponent<SkinnedMeshRenderer>();
		m_meshRenderer.enabled = a_visibleStatus;

		MyControlScript.character.transform.FindChild("head").GetComponent<SkinnedMeshRenderer>().enabled = a_visibleStatus;

		SetArmorVisible(a_visibleStatus);

        SetWeaponVisible(a_visibleStatus);
    }

    public void SetArmorVisible(bool a_visibleStatus)
    {
        // Set Armor Visible/Invisible
        Transform characterRoot = MyControlScript.character.transform.parent;
        // Armor is looked up under the character's parent, not the character itself; if there is
        // no "armor" child, armor visibility is left untouched.
        Transform armorRoot = (characterRoot.FindChild("armor"));
        if (null != armorRoot)
        {
            armorRoot.GetComponentInChildren<SkinnedMeshRenderer>().enabled = a_visibleStatus;
            Transform zombieHead = Utility.FindTransform(armorRoot, "zombie Head");
            Transform zombieHead_Armor = null;
            // Every head child whose name contains both the lower-cased asset name and "armor" is
            // toggled. For example, asset "Brute" matches "brute_armor". Contains is
            // case-sensitive, so the asset part of the child name must be lower case.
            for (int ii = 0; ii < zombieHead.childCount; ii++)
            {
                if (zombieHead.GetChild(ii).name.Contains(MyZombieConfig.MyZombie.AssetName.ToLower()) && zombieHead.GetChild(ii).name.Contains("armor"))
                {
                    zombieHead_Armor = zombieHead.GetChild(ii);
                    zombieHead_Armor.GetComponent<MeshRenderer>().enabled = a_visibleStatus;
                }
            }
        }
    }

    public void SetWeaponVisible(bool a_visibleStatus)
    {
        // Set Weapon Visible/Invisible
        UnityEngine.GameObject weapon = MyControlScript.character.transform.GetComponentInChildren<UfeMeshController>().Weapon;
        if (weapon != null)
        {
            Transform myWeapon = weapon.transform;
            if (myWeapon != null)
            {
                MeshRenderer mr = myWeapon.GetComponentInChildren<MeshRenderer>();
                if (a_visibleStatus)
                {
                    mr.gameObject.GetComponent<ParticleSystem>().Play();
                }
                else
                {
                    mr.gameObject.GetComponent<ParticleSystem>().Stop();
                }
                mr.enabled = a_visibleStatus;
            }
        }
    }
    protected void SetHealthManager(HealthManager a_value)
	{
		m_healthManager = a_value;
	}

	protected void SetGaugeManager(GaugeManager _value)
	{
		m_gaugeManager = _value;
	}

    /// <summary>
    /// Call back from AI. Input event triggered by AI.
    /// UFE also uses this to trigger button presses.
    /// </summary>
    /// <param name="_buttonPressed">Button pressed.</param>
    ///
	public delegate void InputCallback(ButtonPress _buttonPressed);
	/// <summary>
	/// Invoked before the switch, so subscribers see every button, including ones that have no hook
	/// below.
	/// </summary>
	public InputCallback CallBackOnInput { get; set;}

	/// <summary>
	/// Call back from AI. Any Move performed event triggered by AI.
	/// </summary>
	/// <param name="_moveDone">Move done.</param>
    /// 
	public delegate void MoveCallback(MoveInfo _moveDone);
	public MoveCallback CallBackOnMove { get; set; }
	
	/// <summary>
	/// UFE Call back method.
	/// </summary>
	public virtual void MyVirtualInputPressed(ButtonPress _engineBtnName)
	{
        //calling the CallBack method onInput on the clients side.
    
        if (null != CallBackOnInput)
			CallBackOnInput(_engineBtnName);

        // Button values without a case here reach only the callback.
        switch (_engineBtnName)
		{
		case ButtonPress.Button1_Tap:
			MyButton1_TapPressed();
			break;
		case ButtonPress.Button2_LeftSwipe:
			MyButton2_LeftSwipePressed();
			break;
		case ButtonPress.Button3_RightSwipe:
			MyButton3_RightSwipePressed();
			break;
		case ButtonPress.Button4_UpSwipe:
			MyButton4_UpSwipePressed();
			break;
		case ButtonPress.Button5_DownSwipe:
			MyButton5_DownSwipePressed();
			break;
		case ButtonPress.Button8_TwoFingerHold:
			MyButton8_TwoFingerHoldPressed();
			break;
		case ButtonPress.Button9_Special1:
			MyButton9_Special1Pressed();
			break;
		case ButtonPress.Button10_Special2:
			MyButton10_Special2Pressed();
			break;
		case ButtonPress.Button13_Special3:
			MyButton13_Special3Pressed();
            break;
		}
    }

    protected virtual void MyButton1_TapPressed()
    {
    }

    protected virtual void MyButton2_LeftSwipePressed()
    {
    }

    protected virtual void MyButton3_RightSwipePressed()
    {
    }

    protected virtual void MyButton4_UpSwipePressed()
    {
    }

    protected virtual void MyButton5_DownSwipePressed()
    {
    }

    protected virtual void MyButton8_TwoFingerHoldPressed()
    {
    }

    protected virtual void MyButton9_Special1Pressed()
    {
    }

    protected virtual void MyButton10_Special2Pressed()
    {
    }

    protected virtual void MyButton13_Special3Pressed()
    {
    }

    /// <summary>
    /// Call back on New custom move started by client
    /// </summary>
    /// <param name="_AnimState"></param>
    public virtual void MyNewAnimationStarted(eAnimationMovesState _AnimState)
    {
    }

    /// <summary>
    /// new Custom Action move completed.
    /// </summary>
    /// <param name="_AnimState"></param>
    public virtual void MyActionMoveCompleted(eAnimationMovesState _AnimState)
    {
    }

    /// <summary>
    /// UFE Call back. New move started
    /// </summary>
    /// <param name="_newMove">MoveInfo of the move.</param>
    ///
    public virtual void MyMoveStarted(MoveInfo _newMove)
    {
		//calling call back method Move started on client.
		if (null != CallBackOnMove)
			CallBackOnMove(_newMove);
    }


    /// <summary>
    /// Special moves.
    /// </summary>
    /// 
	public enum eSpecialMoves { NONE = 0, SP1, SP2, SP3 }

    #region AIInputManager
    //Frequency rate of isVisible check
    private float m_frequencyTimer = 0;

    /// <summary>
    /// The watchdog checks renderer visibility once every 0.3 seconds and raises the alarm once the
    /// monitor timer passes 5 seconds.
    /// </summary>
    private float m_frequency = 0.3f;

    //Time of monitor before starting To Alarm check
    private float m_monitorTimer = 0;

    private float m_monitorRange = 5;

    private bool m_isMonitor = false;
    private bool m_isAlarm = false;

    /// <summary>
    /// AI reset
    /// </summary>
    private void Reset()
    {
        // Also called whenever a check finds the renderer visible and right after an alarm, so
        // only an unbroken invisible stretch can trigger a reset.
        m_frequencyTimer = 0;
        m_monitorTimer = 0;
        m_isMonitor = false;
        m_isAlarm = false;
    }

    /// <summary>
    /// AI MyUpdate
    /// </summary>
    private void MyUpdate()
    {
        if (null == m_meshRenderer)
            return;

        // m_frequencyTimer accumulates every frame. m_monitorTimer accumulates only after a check
        // has found the renderer invisible, starting the frame after that check. For example, the
        // first invisible check sees a monitor timer of 0; later checks come just over 0.3 seconds
        // apart, so the alarm is set at the first check after about 5.1 seconds of continuous
        // invisibility.
        m_frequencyTimer += Time.deltaTime;

        if (m_isMonitor)
        {
            m_monitorTimer += Time.deltaTime;
        }

        if (m_frequencyTimer > m_frequency)
        {
            m_frequencyTimer = 0;
            if (!m_meshRenderer.isVisible)
            {
                m_isMonitor = true;
                //Start monitoring character's is visible status
                if (m_monitorTimer > m_monitorRange)
                {
                    m_isAlarm = true;
                }
            }
            else
            {
                Reset();
            }
        }

        // The level controller force-resets the characters, and the watchdog then restarts from
        // zero so the alarm fires once per invisible stretch.
        if (m_isAlarm)
        {
            LvlController.ForceResetCharacters();
            Reset();
        }
    }
    #endregion AI
}
