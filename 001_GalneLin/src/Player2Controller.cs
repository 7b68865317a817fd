using Custom.UFE;
using GalneLin;

/// <summary>
/// Player 2's (the AI's) fighter. It turns the engine's reports on player 2's moves into the
/// fight's sequence: the intro finished, the special moves starting and ending (the player's block
/// QTE scaling the special's damage), and the win.
/// </summary>
public class Player2Controller : CharacterController
{
	/// <summary>
	/// The special move running now, NONE when none runs.
	/// </summary>
	private eSpecialMoves m_activeSpecial = eSpecialMoves.NONE;

	private bool m_isBlockQTECallbackRegistered = false;

	private InGameFightModeBase FightMode
	{
		get { return LvlController.CurrentInGameFightMode; }
	}

	#region ENGINE_CALLBACKS
	public override void MyNewAnimationStarted(eAnimationMovesState _AnimState)
	{
		base.MyNewAnimationStarted(_AnimState);

		// Whatever starts while a special runs (a hit reaction, another move) has cut it short.
		if (eSpecialMoves.NONE != m_activeSpecial)
		{
			CancelActiveSpecial();
		}

		switch (_AnimState)
		{
			case eAnimationMovesState.sp1_noweapon:
			case eAnimationMovesState.sp1_weapon:
				MySpecialMove1Start();
				break;
			case eAnimationMovesState.sp2_noweapon:
			case eAnimationMovesState.sp2_weapon:
				MySpecialMove2Start();
				break;
			case eAnimationMovesState.sp3_noweapon:
			case eAnimationMovesState.sp3_weapon:
				MySpecialMove3Start();
				break;
		}
	}

	public override void MyActionMoveCompleted(eAnimationMovesState _AnimState)
	{
		base.MyActionMoveCompleted(_AnimState);

		switch (_AnimState)
		{
			case eAnimationMovesState.ralletec_intro:
				MyIntroFinish();
				break;
			case eAnimationMovesState.sp1_noweapon:
			case eAnimationMovesState.sp1_weapon:
				MySpecialMove1End();
				break;
			case eAnimationMovesState.sp2_noweapon:
			case eAnimationMovesState.sp2_weapon:
				MySpecialMove2End();
				break;
			case eAnimationMovesState.sp3_noweapon:
			case eAnimationMovesState.sp3_weapon:
				MySpecialMove3End();
				break;
			case eAnimationMovesState.ralletec_win:
				MyWinFinish();
				break;
		}
	}
	#endregion ENGINE_CALLBACKS

	#region SEQUENCE
	/// <summary>
	/// The opponent's intro is over (played out or skipped): on to the countdown.
	/// </summary>
	public override void MyIntroFinish()
	{
		base.MyIntroFinish();
		FightMode.Start321CountDown();
	}

	public override void MySpecialMove1Start()
	{
		m_activeSpecial = eSpecialMoves.SP1;
		RegisterBlockQTECallback();
		if (FightMode.CurrentStateId == eInGameStates.FIGHT)
		{
			FightMode.Player2SpecialMove1Start_FightMode();
		}
	}

	public override void MySpecialMove1End()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE1)
		{
			FightMode.Player2SpecialMove1End_FightMode();
		}
	}

	public override void MySpecialMove1Cancelled()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE1)
		{
			FightMode.Player2SpecialMove1Cancelled_FightMode();
		}
	}

	public override void MySpecialMove2Start()
	{
		m_activeSpecial = eSpecialMoves.SP2;
		RegisterBlockQTECallback();
		if (FightMode.CurrentStateId == eInGameStates.FIGHT)
		{
			FightMode.Player2SpecialMove2Start_FightMode();
		}
	}

	public override void MySpecialMove2End()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE2)
		{
			FightMode.Player2SpecialMove2End_FightMode();
		}
	}

	public override void MySpecialMove2Cancelled()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE2)
		{
			FightMode.Player2SpecialMove2Cancelled_FightMode();
		}
	}

	public override void MySpecialMove3Start()
	{
		m_activeSpecial = eSpecialMoves.SP3;
		RegisterBlockQTECallback();
		if (FightMode.CurrentStateId == eInGameStates.FIGHT)
		{
			FightMode.Player2SpecialMove3QTEStart();
		}
	}

	public override void MySpecialMove3End()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE3)
		{
			FightMode.Player2SpecialMove3QTEEnd();
		}
	}

	public override void MySpecialMove3Cancelled()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE3)
		{
			FightMode.Player2SpecialMove3Cancelled();
		}
	}
	#endregion SEQUENCE

	#region BLOCK_QTE
	/// <summary>
	/// The player's block QTE reports to this fighter from its first special on.
	/// </summary>
	private void RegisterBlockQTECallback()
	{
		if (m_isBlockQTECallbackRegistered)
		{
			return;
		}
		m_isBlockQTECallbackRegistered = true;
		LvlController.QTEMgr.RegisterCallBackForQTE(eQTEType.QTEDOUBLETAP, OnBlockQTEDone);
	}

	/// <summary>
	/// The player's block QTE is done: its result is the percentage of the special's damage that
	/// lands (all of it when the player did not block in time).
	/// </summary>
	private void OnBlockQTEDone(int a_result)
	{
		if (eSpecialMoves.NONE == m_activeSpecial)
		{
			return;
		}
		MyControlScript.damageMultiplier = a_result / 100.0f;
	}

	private void CancelActiveSpecial()
	{
		switch (m_activeSpecial)
		{
			case eSpecialMoves.SP1:
				MySpecialMove1Cancelled();
				break;
			case eSpecialMoves.SP2:
				MySpecialMove2Cancelled();
				break;
			case eSpecialMoves.SP3:
				MySpecialMove3Cancelled();
				break;
		}
	}
	#endregion BLOCK_QTE
}
