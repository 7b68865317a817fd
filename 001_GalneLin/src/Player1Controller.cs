using Custom.UFE;
using GalneLin;

/// <summary>
/// Player 1's fighter. It turns the engine's reports on player 1's moves into the fight's
/// sequence: the intro finished or skipped, the special moves starting and ending (with the
/// special's QTE scaling its damage), the rip-off and the end-of-fight knock-down, and the win.
/// The fight's tutorial manager, when there is one, hears of every move too.
/// </summary>
public class Player1Controller : CharacterController
{
	/// <summary>
	/// The special move running now, NONE when none runs.
	/// </summary>
	private eSpecialMoves m_activeSpecial = eSpecialMoves.NONE;

	private bool m_isSpecialQTECallbackRegistered = false;

	private InGameFightModeBase FightMode
	{
		get { return LvlController.CurrentInGameFightMode; }
	}

	#region ENGINE_CALLBACKS
	public override void MyNewAnimationStarted(eAnimationMovesState _AnimState)
	{
		base.MyNewAnimationStarted(_AnimState);

		if (null != LvlController.CurrentFTUEMgr)
		{
			LvlController.CurrentFTUEMgr.MyAnimationStarted(_AnimState);
		}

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

		// After a failed rip-off, the first move of the knock-down has started; the state now waits
		// for the moment to chain the knock-down itself.
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL && !IsKnockDownMove(_AnimState))
		{
			((InGameStatePlayer1RipOffFail)FightMode.CurrentState).KnockDownPart1Initiated();
		}
	}

	public override void MyActionMoveCompleted(eAnimationMovesState _AnimState)
	{
		base.MyActionMoveCompleted(_AnimState);

		if (null != LvlController.CurrentFTUEMgr)
		{
			LvlController.CurrentFTUEMgr.MyActionMoveCompleted(_AnimState);
		}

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
			case eAnimationMovesState.ripoff_noweapon:
			case eAnimationMovesState.ripoff_weapon:
				MyRipOffAnimationDone();
				break;
			case eAnimationMovesState.comboAttack_8_KnockDown:
			case eAnimationMovesState.comboAttack_8_KnockDown_weapon:
				if (FightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL)
				{
					MyEndGameKnockDownSequenceDone();
				}
				break;
			case eAnimationMovesState.ralletec_win:
				MyWinFinish();
				break;
		}
	}
	#endregion ENGINE_CALLBACKS

	#region SEQUENCE
	public override void MyIntroFinish()
	{
		base.MyIntroFinish();
		FightMode.Player2IntroStart();
	}

	/// <summary>
	/// The player skipped the intro; the opponent's intro starts at the end of the frame.
	/// </summary>
	public override void MyIntroSkipped()
	{
		base.MyIntroSkipped();
		StartCoroutine(FightMode.Player2IntroStartOnSkipEarlier());
	}

	public override void MySpecialMove1Start()
	{
		m_activeSpecial = eSpecialMoves.SP1;
		RegisterSpecialQTECallback();
		if (FightMode.CurrentStateId == eInGameStates.FIGHT)
		{
			FightMode.Player1SpecialMove1Start_FightMode();
		}
	}

	public override void MySpecialMove1End()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE1)
		{
			FightMode.Player1SpecialMove1End_FightMode();
		}
	}

	public override void MySpecialMove1Cancelled()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE1)
		{
			FightMode.Player1SpecialMove1Cancelled_FightMode();
		}
	}

	public override void MySpecialMove2Start()
	{
		m_activeSpecial = eSpecialMoves.SP2;
		RegisterSpecialQTECallback();
		if (FightMode.CurrentStateId == eInGameStates.FIGHT)
		{
			FightMode.Player1SpecialMove2Start_FightMode();
		}
	}

	public override void MySpecialMove2End()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE2)
		{
			FightMode.Player1SpecialMove2End_FightMode();
		}
	}

	public override void MySpecialMove2Cancelled()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE2)
		{
			FightMode.Player1SpecialMove2Cancelled_FightMode();
		}
	}

	public override void MySpecialMove3Start()
	{
		m_activeSpecial = eSpecialMoves.SP3;
		RegisterSpecialQTECallback();
		if (FightMode.CurrentStateId == eInGameStates.FIGHT)
		{
			FightMode.Player1SpecialMove3QTEStart();
		}
	}

	public override void MySpecialMove3End()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE3)
		{
			FightMode.Player1SpecialMove3QTEEnd();
		}
	}

	public override void MySpecialMove3Cancelled()
	{
		m_activeSpecial = eSpecialMoves.NONE;
		if (FightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE3)
		{
			FightMode.Player1SpecialMove3Cancelled();
		}
	}

	public override void MyRipOffAnimationDone()
	{
		PlayWinAfterRipOff();
	}

	/// <summary>
	/// The rip-off move has brought out the sunshine: it is collected in this attempt.
	/// </summary>
	public override void MySunShineAnimationStart()
	{
		LvlController.GameMgr.CurrentFightMode.CollectSunShineThisAttempt = true;
	}

	public override void PlayWinAfterRipOff()
	{
		FightMode.Player1SpecialWin();
	}

	public override void MyEndGameKnockDownSequenceDone()
	{
		base.MyEndGameKnockDownSequenceDone();
		FightMode.Player1SpecialWin();
	}
	#endregion SEQUENCE

	#region SPECIAL_QTE
	/// <summary>
	/// The special moves' QTEs report to this fighter from the first special on.
	/// </summary>
	private void RegisterSpecialQTECallback()
	{
		if (m_isSpecialQTECallbackRegistered)
		{
			return;
		}
		m_isSpecialQTECallbackRegistered = true;
		LvlController.QTEMgr.RegisterCallBackForQTE(eQTEType.SP1QTE, OnSpecialQTEDone);
		LvlController.QTEMgr.RegisterCallBackForQTE(eQTEType.SP2QTE, OnSpecialQTEDone);
		LvlController.QTEMgr.RegisterCallBackForQTE(eQTEType.SP3QTE, OnSpecialQTEDone);
	}

	/// <summary>
	/// The special's QTE is done: its result is the percentage of the special's damage that lands.
	/// The best result is reported as the special's maximum damage.
	/// </summary>
	private void OnSpecialQTEDone(int a_result)
	{
		if (eSpecialMoves.NONE == m_activeSpecial)
		{
			return;
		}
		MyControlScript.damageMultiplier = a_result / 100.0f;

		QTEbase qte = LvlController.QTEMgr.m_qteList[(int)GetQTETypeOfSpecial(m_activeSpecial)];
		if (a_result >= qte.m_maxValueOfQTE)
		{
			MyControlScript.InGameEvtMgr.MonitorMySpDamageMAXInReaction(m_activeSpecial);
		}
	}

	/// <summary>
	/// The QTE each special plays (the fight states start them in reverse order).
	/// </summary>
	private eQTEType GetQTETypeOfSpecial(eSpecialMoves a_special)
	{
		switch (a_special)
		{
			case eSpecialMoves.SP1:
				return eQTEType.SP3QTE;
			case eSpecialMoves.SP2:
				return eQTEType.SP2QTE;
			default:
				return eQTEType.SP1QTE;
		}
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
	#endregion SPECIAL_QTE

	private bool IsKnockDownMove(eAnimationMovesState a_state)
	{
		return a_state == eAnimationMovesState.comboAttack_8_KnockDown || a_state == eAnimationMovesState.comboAttack_8_KnockDown_weapon;
	}
}
