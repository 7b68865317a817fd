using UnityEngine;

/// <summary>
/// The opponent's AI, added to player 2's object once both fighters are loaded. While WORKING it
/// picks the next attack whenever the previous one is over, blocks when the player spams gestures,
/// and uses player 2's boosts; the chosen moves are sent as gestures by its AIOutputHandler. In the
/// FTUE state it acts only when told (DoAction); DORMANT does nothing.
/// </summary>
public class Brain : MonoBehaviour
{
	public enum eBrainState
	{
		WORKING,
		FTUE,
		DORMANT
	}

	#region INSPECTOR_VARS
	/// <summary>
	/// Seconds the AI waits between two decisions, picked between these.
	/// </summary>
	[SerializeField]
	private float m_minThinkTime = 0.4f;
	[SerializeField]
	private float m_maxThinkTime = 1.2f;

	/// <summary>
	/// This many player gestures within m_spamWindow seconds count as spam, which the AI blocks
	/// for m_spamBlockTime seconds.
	/// </summary>
	[SerializeField]
	private int m_spamCount = 4;
	[SerializeField]
	private float m_spamWindow = 1.0f;
	[SerializeField]
	private float m_spamBlockTime = 1.0f;

	/// <summary>
	/// Seconds between two checks of whether to use a boost.
	/// </summary>
	[SerializeField]
	private float m_boostCheckTime = 5.0f;
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private LevelController m_levelController;
	private AIOutputHandler m_outputHandler;
	private eBrainState m_brainState = eBrainState.WORKING;

	private float m_thinkTimer;
	private float m_blockTimer;
	private float m_boostTimer;
	private int m_gestureCount;
	private float m_gestureWindowTimer;
	#endregion MY_VARS

	#region DATA_ACCESSORS
	public LevelController LvlController
	{
		get { return m_levelController; }
	}

	public eBrainState CurrentBrainState
	{
		get { return m_brainState; }
	}
	#endregion DATA_ACCESSORS

	#region UNITY_METHODS
	void Update()
	{
		if (m_brainState != eBrainState.WORKING)
		{
			return;
		}

		UpdateSpamWindow();
		UpdateBoosts();

		if (m_blockTimer > 0.0f)
		{
			m_blockTimer -= Time.deltaTime;
			if (m_blockTimer <= 0.0f)
			{
				m_outputHandler.RemoveBlock();
			}
			return;
		}

		// A new decision waits for the previous moves to be sent, for player 2 to be idle and for
		// the fighters to have walked into reach.
		if (!m_outputHandler.IsPreviosStateComplete() || m_outputHandler.IsWalking() || !m_levelController.P2Controller.MyControlScript.IsInIdle())
		{
			return;
		}

		m_thinkTimer -= Time.deltaTime;
		if (m_thinkTimer <= 0.0f)
		{
			m_thinkTimer = Random.Range(m_minThinkTime, m_maxThinkTime);
			DoAction(ChooseAction());
		}
	}

	void OnEnable()
	{
		if (null != m_outputHandler)
		{
			m_outputHandler.enabled = true;
		}
	}

	void OnDisable()
	{
		if (null != m_outputHandler)
		{
			m_outputHandler.enabled = false;
		}
	}
	#endregion UNITY_METHODS

	#region PUBLIC_METHODS
	/// <summary>
	/// Sets up the gesture output, follows the player's gestures for spam and tells the level the
	/// AI is ready (player 2's Brain is set there).
	/// </summary>
	public void Init(LevelController a_levelController)
	{
		m_levelController = a_levelController;

		m_outputHandler = gameObject.AddComponent<AIOutputHandler>();
		m_outputHandler.Init(this);

		RalletecInputControllerPlayer1 playerInput = (RalletecInputControllerPlayer1)m_levelController.P1Controller.MyInputController;
		playerInput.CallBackSwipe += OnSpamHit;
		playerInput.CallOnTap += OnTapSpam;

		ResetTimers();
		m_levelController.IsDoneInitAI();
	}

	public void DoAction(AIOutputHandler.eAIMoveState a_moveState)
	{
		m_outputHandler.SetPlayerState(a_moveState);
	}

	public void ChangeBrainState(eBrainState a_brainState)
	{
		m_brainState = a_brainState;
		ResetAI();
	}

	/// <summary>
	/// True while the AI still has moves to send or a special to finish.
	/// </summary>
	public bool IsAIInAction()
	{
		return !m_outputHandler.IsPreviosStateComplete();
	}

	public void ResetAI()
	{
		m_outputHandler.ResetAI();
		ResetTimers();
	}

	/// <summary>
	/// Stops the AI for the rest of the fight.
	/// </summary>
	public void PermanentlyDisableAI()
	{
		ChangeBrainState(eBrainState.DORMANT);
		enabled = false;
	}

	/// <summary>
	/// Drops whatever the AI was doing and holds player 2 idle (the fight's end sequences drive it
	/// from then on).
	/// </summary>
	public void BlindAndFreezeAI()
	{
		m_outputHandler.ResetAI();
		m_outputHandler.ForcePlayerToIdle();
		ResetTimers();
	}

	public void OnSpamHit(DragGesture a_gesture)
	{
		CountPlayerGesture();
	}

	public void OnTapSpam()
	{
		CountPlayerGesture();
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	private void ResetTimers()
	{
		m_thinkTimer = Random.Range(m_minThinkTime, m_maxThinkTime);
		m_blockTimer = 0.0f;
		m_boostTimer = m_boostCheckTime;
		m_gestureCount = 0;
		m_gestureWindowTimer = 0.0f;
	}

	/// <summary>
	/// Mostly single attacks, sometimes a two-gesture combo, a block or a pause.
	/// </summary>
	private AIOutputHandler.eAIMoveState ChooseAction()
	{
		int roll = Random.Range(0, 100);
		if (roll < 60)
		{
			return AIOutputHandler.eAIMoveState.BASIC_ATTACK;
		}
		if (roll < 70)
		{
			return AIOutputHandler.eAIMoveState.COMBO_1;
		}
		if (roll < 80)
		{
			return AIOutputHandler.eAIMoveState.COMBO_2;
		}
		if (roll < 90)
		{
			m_blockTimer = m_spamBlockTime;
			return AIOutputHandler.eAIMoveState.BLOCK;
		}
		return AIOutputHandler.eAIMoveState.IDLE;
	}

	private void CountPlayerGesture()
	{
		if (m_brainState != eBrainState.WORKING || !enabled)
		{
			return;
		}
		if (0 == m_gestureCount)
		{
			m_gestureWindowTimer = m_spamWindow;
		}
		m_gestureCount++;
		if (m_gestureCount >= m_spamCount)
		{
			m_gestureCount = 0;
			m_blockTimer = m_spamBlockTime;
			DoAction(AIOutputHandler.eAIMoveState.BLOCK);
		}
	}

	private void UpdateSpamWindow()
	{
		if (m_gestureCount > 0)
		{
			m_gestureWindowTimer -= Time.deltaTime;
			if (m_gestureWindowTimer <= 0.0f)
			{
				m_gestureCount = 0;
			}
		}
	}

	/// <summary>
	/// Every few seconds each unused boost of player 2 is fired with its own probability, and the
	/// opponent's HUD shows it used.
	/// </summary>
	private void UpdateBoosts()
	{
		m_boostTimer -= Time.deltaTime;
		if (m_boostTimer > 0.0f)
		{
			return;
		}
		m_boostTimer = m_boostCheckTime;

		BoostManager boostMgr = m_levelController.P2Controller.MyBoostMgr;
		TryBoost(boostMgr.CurrentNormalBoost);
		TryBoost(boostMgr.CurrentSPBoost);
	}

	private void TryBoost(BoostBase a_boost)
	{
		if (null == a_boost || a_boost.BoostConsumed || a_boost.IsBoostCurrentlyActive)
		{
			return;
		}
		if (Random.value < a_boost.GetProbablityForUse(m_levelController))
		{
			a_boost.BoostActivated();
			m_levelController.UIManager.HUDController.AIHud.OnBoostActivated(a_boost);
		}
	}
	#endregion PRIVATE_METHODS
}
