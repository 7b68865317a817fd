/*
 * Turns high-level AI decisions into simulated touch input for player 2. A caller picks a state
 * through SetPlayerState, which clears the move queue and fills it with one tap or swipe, a
 * two-step combo, or a special marker. Update then pops at most one queued move per frame, and
 * DoMove forwards it to the player 2 input controller. m_isInMove, m_isWaitingForIdle and
 * m_isSpecialEnded gate that flow. Init must run first: it builds the queue, finds the controller,
 * subscribes to the special-move completion events and fills the combo tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AIOutputHandler : MonoBehaviour {

	/// <summary>
	/// High-level states a caller can request; SP1 to SP3 also decide which special button DoMove
	/// presses for a queued SP.
	/// </summary>
	public enum eAIMoveState
	{
		NONE,
		IDLE,
		TAUNT,
		BLOCK,
		DUCK,
		BASIC_ATTACK,
		COMBO_1,
		COMBO_2,
		COMBO_3,
		SP1,
		SP2,
		SP3
	}
	/// <summary>
	/// Single inputs the queue holds; DoBasicAttack relies on TAP to UPS having the numeric values
	/// 1 to 5.
	/// </summary>
	public enum eMoves{
		NONE, 
		TAP,
		LEFTS,
		RIGHTS,
		DOWNS,
		UPS,
		BLOCK,
		DUCK,
		SP,
	}

	private RalletecInputControllerPlayer2 m_aiController;
	public AIOutputHandler.eAIMoveState m_currMove;
	public Queue<eMoves> m_moveBuffer;
	private Brain m_brain;
	private bool m_isWaitingForIdle = false;
	private bool m_isInMove = false;
	private List<ComboInfo> m_comboClass1;
	private List<ComboInfo> m_comboClass2;
	private List<ComboInfo> m_comboClass3;
	/// <summary>
	/// SPMove clears this when a special is pressed, and OnSPOver sets it again when the fighter's
	/// completion event fires, so IsPreviosStateComplete stays false for the whole special.
	/// </summary>
	private bool m_isSpecialEnded = true;

	private Custom.UFE.MoveInfo m_playerMoveInfo;
	private Custom.UFE.MoveInfo m_aiMoveInfo;
	/// <summary>
	/// Use this for initialization
	/// </summary>
	public void Init(Brain _brain)
	{
		m_brain = _brain;
		m_moveBuffer = new Queue<eMoves>();
		m_aiController = GameObject.Find ("RalletecInputControllerPlayer2").GetComponent<RalletecInputControllerPlayer2> ();
		// All three completion events share one handler, so the end of any special sets
		// m_isSpecialEnded.
		m_brain.LvlController.P2Controller.MyControlScript.InGameEvtMgr.m_SpecialMove1Completed += OnSPOver;
		m_brain.LvlController.P2Controller.MyControlScript.InGameEvtMgr.m_SpecialMove2Completed += OnSPOver;
		m_brain.LvlController.P2Controller.MyControlScript.InGameEvtMgr.m_SpecialMove3Completed += OnSPOver;

		GenerateComboInfo ();
	}

	private void GenerateComboInfo()
	{
		m_comboClass1 = new List<ComboInfo>  ();
		m_comboClass2 = new List<ComboInfo>  ();
		m_comboClass3 = new List<ComboInfo>  ();
		//class1
		//Loop them
		m_comboClass1.Add (CreateCombo (AIOutputHandler.eMoves.LEFTS, AIOutputHandler.eMoves.LEFTS));
		m_comboClass1.Add (CreateCombo (AIOutputHandler.eMoves.RIGHTS, AIOutputHandler.eMoves.RIGHTS));
		m_comboClass1.Add (CreateCombo (AIOutputHandler.eMoves.DOWNS, AIOutputHandler.eMoves.DOWNS));
		m_comboClass1.Add (CreateCombo (AIOutputHandler.eMoves.UPS, AIOutputHandler.eMoves.UPS));

		//class2
		//Off Axis
		m_comboClass2.Add (CreateCombo (AIOutputHandler.eMoves.LEFTS, AIOutputHandler.eMoves.RIGHTS));
		m_comboClass2.Add (CreateCombo (AIOutputHandler.eMoves.RIGHTS, AIOutputHandler.eMoves.LEFTS));
		m_comboClass2.Add (CreateCombo (AIOutputHandler.eMoves.DOWNS, AIOutputHandler.eMoves.UPS));
		m_comboClass2.Add (CreateCombo (AIOutputHandler.eMoves.UPS, AIOutputHandler.eMoves.DOWNS));
		m_comboClass2.Add (CreateCombo (AIOutputHandler.eMoves.TAP, AIOutputHandler.eMoves.TAP));

		//class 3
		//commonAttacks
		if(m_brain.LvlController.P2Controller.MyZombieConfig.MyZombie.Type == GalneLin.eZombieType.BRUTE)
		{
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.TAP, AIOutputHandler.eMoves.RIGHTS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.TAP, AIOutputHandler.eMoves.LEFTS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.TAP, AIOutputHandler.eMoves.DOWNS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.UPS, AIOutputHandler.eMoves.TAP));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.DOWNS, AIOutputHandler.eMoves.TAP));
		}
		if(m_brain.LvlController.P2Controller.MyZombieConfig.MyZombie.Type == GalneLin.eZombieType.STALKER)
		{
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.RIGHTS, AIOutputHandler.eMoves.DOWNS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.RIGHTS, AIOutputHandler.eMoves.UPS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.RIGHTS, AIOutputHandler.eMoves.TAP));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.UPS, AIOutputHandler.eMoves.RIGHTS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.LEFTS, AIOutputHandler.eMoves.TAP));
		}
		if(m_brain.LvlController.P2Controller.MyZombieConfig.MyZombie.Type == GalneLin.eZombieType.MAULER)
		{
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.DOWNS, AIOutputHandler.eMoves.RIGHTS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.DOWNS, AIOutputHandler.eMoves.LEFTS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.DOWNS, AIOutputHandler.eMoves.TAP));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.UPS, AIOutputHandler.eMoves.LEFTS));
			m_comboClass3.Add (CreateCombo (AIOutputHandler.eMoves.LEFTS, AIOutputHandler.eMoves.TAP));
		}

	}

	/// <summary>
	/// Builds a two-input combo that is played in the given order.
	/// </summary>
	private ComboInfo CreateCombo(eMoves _first, eMoves _second)
	{
		ComboInfo _info = new ComboInfo ();
		_info.m_movesForCombo.Add (_first);
		_info.m_movesForCombo.Add (_second);

		return _info;
	}

	/// <summary>
	/// Drops pending input and makes Update hold off dequeuing until the player 2 state monitor
	/// reports IDLE.
	/// </summary>
	public void ForcePlayerToIdle()
	{
		m_moveBuffer.Clear ();
		m_isWaitingForIdle = true;
	}

	//to get the enum types from string
	public eAIMoveState GetEnumForString(string _state)
	{
		// Linear search over the enum names; only an exact, case-sensitive match counts, and
		// anything else, including null, yields NONE.
		foreach (eAIMoveState _stateType in Enum.GetValues (typeof(eAIMoveState))) {
			if(_state == Enum.GetName(typeof(eAIMoveState), _stateType))
			{
				return _stateType;
			}
		}

		return eAIMoveState.NONE;
	}

	public string GetStringForEnum(eAIMoveState _state)
	{
		return Enum.GetName (typeof(eAIMoveState), _state);		
	}

	/// <summary>
	/// Any new state discards queued input and the in-move flag, so a request replaces earlier ones
	/// and never appends. m_currMove is stored after the switch; SPMove reads it back to choose the
	/// special when Update later dequeues SP.
	/// </summary>
	public void SetPlayerState(AIOutputHandler.eAIMoveState _state)
	{
			m_moveBuffer.Clear ();
			m_isInMove = false;
			switch (_state) {
			case AIOutputHandler.eAIMoveState.IDLE:
				break;

			case AIOutputHandler.eAIMoveState.TAUNT:
				break;

			// BLOCK queues nothing here; Update resends the hold input every frame while
			// m_currMove stays BLOCK.
			case AIOutputHandler.eAIMoveState.BLOCK:
				break;

			case AIOutputHandler.eAIMoveState.BASIC_ATTACK:
				DoBasicAttack();
				break;
			case AIOutputHandler.eAIMoveState.COMBO_1:
				DoCombo1();
				break;
			case AIOutputHandler.eAIMoveState.COMBO_2:
				DoCombo2();
				break;
			case AIOutputHandler.eAIMoveState.COMBO_3:
				DoCombo3();
				break;
			case AIOutputHandler.eAIMoveState.SP1:
			case AIOutputHandler.eAIMoveState.SP2:
			case AIOutputHandler.eAIMoveState.SP3:
				DoSpecial();
				break;

			default:
				break;
			}
			m_currMove = _state;
	}
	/// <summary>
	/// Plays one input at once, skipping the queue and the transition check; the BASIC_ATTACK state
	/// makes IsStateTransitionAllowed pass any later queued move at once.
	/// </summary>
	public void ForceDoBasicMove(eMoves _move)
	{
		m_currMove = eAIMoveState.BASIC_ATTACK;
		m_moveBuffer.Clear ();
		m_isInMove = false;
		DoMove (_move);
	}


	/// <summary>
	/// A state counts as complete when nothing is left queued and no special is still running.
	/// </summary>
	public bool IsPreviosStateComplete()
	{
		if (m_moveBuffer.Count > 0 || !IsSpecialOver ()) {
			return false;
		}

		return true;
	}

	//Move Handling
	#region MoveHandling
	private void DoBasicAttack()
	{
		int _random = UnityEngine.Random.Range (0, 100);

		foreach (AIOutputHandler.eMoves _move in Enum.GetValues (typeof(eMoves))) {
			if ((int)_move == 0 || _move == eMoves.SP) {
				continue;
			}
			// Picks a move by 20-point bands of a roll in 0..99: TAP below 20, LEFTS below 40,
			// RIGHTS below 60, DOWNS below 80, otherwise UPS. For a roll of 47, TAP gives 27 and
			// LEFTS gives 7, then RIGHTS gives -13, so RIGHTS is queued. BLOCK and DUCK would need
			// a roll of 100 or more, so they are never reached.
			if (_random - ((int)_move * 20) < 0) {
				m_moveBuffer.Enqueue(_move);
				break;
			}
		}
	}

	private void DoCombo1()
	{
		// Queues both inputs of a random entry in order; Update plays them at least one frame
		// apart, subject to IsStateTransitionAllowed.
		ComboInfo _move = m_comboClass1 [UnityEngine.Random.Range (0, m_comboClass1.Count)];
		for(int _Idx = 0; _Idx < _move.m_movesForCombo.Count; ++_Idx)
		{
			m_moveBuffer.Enqueue(_move.m_movesForCombo[_Idx]);
		}
	}

	private void DoCombo2()
	{
		ComboInfo _move = m_comboClass2[UnityEngine.Random.Range (0, m_comboClass2.Count)];
		for(int _Idx = 0; _Idx < _move.m_movesForCombo.Count; ++_Idx)
		{
			m_moveBuffer.Enqueue(_move.m_movesForCombo[_Idx]);
		}
	}

	private void DoCombo3()
	{
		ComboInfo _move = m_comboClass3[UnityEngine.Random.Range (0, m_comboClass3.Count)];
		for(int _Idx = 0; _Idx < _move.m_movesForCombo.Count; ++_Idx)
		{
			m_moveBuffer.Enqueue(_move.m_movesForCombo[_Idx]);
		}
	}
	
	/// <summary>
	/// ForcePlayerToIdle clears the queue and sets the wait flag, so SP is pressed only once player
	/// 2 is idle.
	/// </summary>
	private void DoSpecial()
	{
		ForcePlayerToIdle ();
		m_moveBuffer.Enqueue (eMoves.SP);
	}
	private void DoMove(eMoves _moveToDo)
	{
		// Marks a move in progress; the idle shortcut in IsStateTransitionAllowed is refused until
		// SetPlayerState or ResetAI clears this flag.
		m_isInMove = true;
		switch (_moveToDo) {
		case eMoves.TAP:
			m_aiController.OnAITap ();
			break;
		
		case eMoves.UPS:
			m_aiController.OnAISwipeUp();
			break;
		
		case eMoves.DOWNS:
			m_aiController.OnAISwipeDown();
			break;
		
		case eMoves.LEFTS:
			m_aiController.OnAISwipeLeft ();
			break;
		
		case eMoves.RIGHTS:
			m_aiController.OnAISwipeRight ();
			break;
		
		case eMoves.BLOCK:
			m_aiController.OnAITwoFingerHold();
			break;

		case eMoves.DUCK:
			m_aiController.OnAIDoubleSwipeDown();
			break;
		case eMoves.SP:
			// SP carries no button of its own; the current state picks special 1, 2 or 3.
			SPMove(m_currMove);
			break;
		}
	}
	
	private void SPMove(AIOutputHandler.eAIMoveState _sp)
	{
		switch (_sp) {
		case AIOutputHandler.eAIMoveState.SP1:

			m_aiController.OnAISpecial1Press();
			break;
		
		case AIOutputHandler.eAIMoveState.SP2:
			m_aiController.OnAISpecial2Press();
			break;
		
		case AIOutputHandler.eAIMoveState.SP3:
			m_aiController.OnAISpecial3Press();
			break;
		}
		// The voice line fires for any state, including one that matched no case above.
		m_brain.LvlController.VoiceOverHandler.FireVo (eVOType.HURTTAUNTFIGHT3);
		m_isSpecialEnded = false;
	}

	#endregion

	//Main Update Loop
	//Write normal code here only, i.e. No Ienumurator Code
	private void Start()
	{

	}
	private void Update()
	{
		// The block hold is refreshed every frame while in BLOCK, even while waiting for idle.
		if(m_currMove == AIOutputHandler.eAIMoveState.BLOCK)
		{
			StayInBlock();
		}
		// Once player 2 reaches IDLE, the wait ends and dequeuing resumes in the same frame.
		if (m_isWaitingForIdle) {
			if(m_brain.LvlController.P2Controller.MyStateMonitor.CurrState == CharacterStateMonitor.eCharacterStates.IDLE)
			{
				m_isWaitingForIdle = false;
			}
			else
			{
				return;
			}
		}

		if(m_moveBuffer.Count > 0 && IsStateTransitionAllowed())
		{
			DoMove (m_moveBuffer.Dequeue());
		}
	}
	
	private void OnDestroy()
	{
	}
	
	
	//Behaviour Controlling Methods
	private bool IsStateTransitionAllowed()
	{
		// The checks run in order, and the first that passes allows the move: player 2 idle with
		// nothing in progress; a basic attack or block, which need no timing; or two or more moves
		// still queued, so the first step of a combo starts at once. Only the last queued move is
		// timed against the running move's frames.
		if(m_brain.LvlController.P2Controller.MyControlScript.IsInIdle() && (!m_isInMove))
		{
			return true;
		}
		if(m_currMove == AIOutputHandler.eAIMoveState.BASIC_ATTACK || m_currMove == AIOutputHandler.eAIMoveState.BLOCK)
		{
			return true;
		}
		if(m_moveBuffer.Count != 1)
		{
			return true;
		}
		if(m_aiMoveInfo != GetCurrentMoveInfo (Custom.UFE.Player.Player2))
		{
			m_aiMoveInfo = GetCurrentMoveInfo (Custom.UFE.Player.Player2);
		}
		// GetCurrentMoveInfo falls back to the cached value, so null here means no player 2 move
		// has been cached yet; the remaining input is then dropped.
		if(null == m_aiMoveInfo)
		{
			m_moveBuffer.Clear ();
			return false;
		}
		if(m_aiMoveInfo.frameLinks.Length == 0)
		{
			return true;
		}
		// The follow-up passes only strictly inside the first frame link's active window; with
		// begins 5 and ends 10, frames 6 to 9 pass.
		if(m_aiMoveInfo.currentFrame > m_aiMoveInfo.frameLinks[0].activeFramesBegins && m_aiMoveInfo.currentFrame < m_aiMoveInfo.frameLinks[0].activeFramesEnds)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True if the auto-movement controller reports either fighter as walking.
	/// </summary>
	public bool IsWalking()
	{
		if (m_brain.LvlController.AutoMovementController.IsPlayerWalking (Custom.UFE.Player.Player2) ||
		    m_brain.LvlController.AutoMovementController.IsPlayerWalking (Custom.UFE.Player.Player1)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns to neutral: empties the queue, sets IDLE, and clears the special, in-move and wait
	/// flags so the next request plays without waiting.
	/// </summary>
	public void ResetAI()
	{
		m_moveBuffer.Clear ();
		SetPlayerState (AIOutputHandler.eAIMoveState.IDLE);
		RemoveBlock ();
		m_isSpecialEnded = true;
		m_isInMove = false;
		m_isWaitingForIdle = false;
	}

	private void StayInBlock()
	{
		m_aiController.OnAITwoFingerHold ();
	}

	/// <summary>
	/// Leaves BLOCK for IDLE so Update stops resending the hold; any other state is left as it is.
	/// </summary>
	public void RemoveBlock()
	{
		if (m_currMove == AIOutputHandler.eAIMoveState.BLOCK) {
			m_currMove = AIOutputHandler.eAIMoveState.IDLE;
		}
	}

	private bool IsSpecialOver()
	{
		return m_isSpecialEnded;
	}

	private void OnSPOver()
	{
		m_isSpecialEnded = true;
	}

	/// <summary>
	/// Returns the fighter's current move, or the last cached player 2 move when it has none; the
	/// cache is returned for either player.
	/// </summary>
	private Custom.UFE.MoveInfo GetCurrentMoveInfo(Custom.UFE.Player _type)
	{
		if (_type == Custom.UFE.Player.Player1) {
			if(null != m_brain.LvlController.P1Controller.MyControlScript.currentMove)
			{
				return m_brain.LvlController.P1Controller.MyControlScript.currentMove;
			}
		}
		else
		{
			if(null != m_brain.LvlController.P2Controller.MyControlScript.currentMove)
			{
				return m_brain.LvlController.P2Controller.MyControlScript.currentMove;
			}
		}

		return m_aiMoveInfo;
	}
}

/// <summary>
/// Ordered input list for one combo; the DoCombo methods enqueue it from first to last.
/// </summary>
public class ComboInfo
{
	public List<AIOutputHandler.eMoves> m_movesForCombo;
	public ComboInfo()
	{
		m_movesForCombo = new List<AIOutputHandler.eMoves> ();
	}

	~ ComboInfo()
	{
		m_movesForCombo.Clear ();
		m_movesForCombo = null;
	}
}
