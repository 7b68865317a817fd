/*
 * Turns one fighter's engine animation state into one coarse state per frame, and acts only when
 * that state changes. LateUpdate reads the current animation state from the ControlsScript given
 * at construction, maps it through GetCharacterState and stores the result. The stored state
 * starts at NONE, so the first mapped state other than NONE counts as a change. The achievement
 * check runs after the new state is stored, so CurrState already holds it, and it runs only for
 * the fighter whose CharacterController reports Player1.
 */
using Custom.UFE;
using GalneLin;

/// <summary>
/// Follows what a fighter is doing in the engine and sorts it into the game's coarse character
/// states (idle, attacks by kind, each special, reactions...). Its owner calls LateUpdate every
/// frame; when player 1's state changes, the move achievements are checked with the new state.
/// </summary>
public class CharacterStateMonitor
{
	/// <summary>
	/// NONE is both the starting value and the result for any animation state the switch does not
	/// list.
	/// </summary>
	public enum eCharacterStates
	{
		NONE,
		IDLE,
		WALK,
		BLOCK,
		LIGHT_ATTACK,
		MEDIUM_COMBO,
		HEAVY_COMBO,
		CLASS_COMBO,
		SPMOVE1,
		SPMOVE2,
		SPMOVE3,
		RIP_OFF,
		REACTION,
		DOWN,
		INTRO,
		TAUNT,
		GROGGY,
		WIN
	}

	/// <summary>
	/// Gives the animation state, and it is also the object searched for the owning
	/// CharacterController on each change.
	/// </summary>
	private ControlsScript m_controlsScript;
	/// <summary>
	/// The last mapped state. LateUpdate compares against it, so a state held for many frames is
	/// reported once, not every frame.
	/// </summary>
	private eCharacterStates m_currState = eCharacterStates.NONE;

	public CharacterStateMonitor(ControlsScript a_controlsScript)
	{
		m_controlsScript = a_controlsScript;
	}

	public eCharacterStates CurrState
	{
		get { return m_currState; }
	}

	public void LateUpdate()
	{
		eCharacterStates newState = GetCharacterState(m_controlsScript.MyCurrentAnimState);
		// With no change, the component lookup and the achievement check are skipped.
		if (newState == m_currState)
		{
			return;
		}
		m_currState = newState;

		// The owner is fetched from the fighter's object at each change, not kept between calls.
		CharacterController owner = m_controlsScript.GetComponent<CharacterController>();
		if (owner.MyPlayerType == Player.Player1)
		{
			// Example: player 1 goes from idle into basicAttack_3, which maps to LIGHT_ATTACK, so
			// achievements are checked once with LIGHT_ATTACK; staying in that attack sends
			// nothing more.
			GameManager.Instance.AchievementMgr.CheckAchievementsForMoves(owner, m_currState);
		}
	}

	/// <summary>
	/// Several engine states fold into one coarse state. The weapon and no-weapon forms of a move
	/// give the same result, and the *_reaction animations of combos, specials and rip-offs count
	/// as REACTION.
	/// </summary>
	private eCharacterStates GetCharacterState(eAnimationMovesState a_animState)
	{
		switch (a_animState)
		{
			case eAnimationMovesState.idle:
				return eCharacterStates.IDLE;

			case eAnimationMovesState.moveForward:
			case eAnimationMovesState.moveBack:
				return eCharacterStates.WALK;

			// Holding a block pose is BLOCK, but being struck while blocking (the blocking*Hit
			// states below) is REACTION.
			case eAnimationMovesState.blockingCrouchingPose:
			case eAnimationMovesState.blockingHighPose:
			case eAnimationMovesState.blockingAirPose:
				return eCharacterStates.BLOCK;

			case eAnimationMovesState.basicAttack_1:
			case eAnimationMovesState.basicAttack_2:
			case eAnimationMovesState.basicAttack_3:
			case eAnimationMovesState.basicAttack_4:
			case eAnimationMovesState.basicAttack_5:
			case eAnimationMovesState.basicAttack_6:
			case eAnimationMovesState.basicAttack_1_weapon:
			case eAnimationMovesState.basicAttack_2_weapon:
			case eAnimationMovesState.basicAttack_3_weapon:
			case eAnimationMovesState.basicAttack_4_weapon:
			case eAnimationMovesState.basicAttack_5_weapon:
			case eAnimationMovesState.basicAttack_6_weapon:
				return eCharacterStates.LIGHT_ATTACK;

			case eAnimationMovesState.comboAttack_1:
			case eAnimationMovesState.comboAttack_2:
			case eAnimationMovesState.comboAttack_3:
			case eAnimationMovesState.comboAttack_4:
			// Combos 1 to 4 and 9 count as medium, combos 5 to 8 as heavy, and combos 10 to 14 as
			// class combos.
			case eAnimationMovesState.comboAttack_9:
			case eAnimationMovesState.comboAttack_1_weapon:
			case eAnimationMovesState.comboAttack_2_weapon:
			case eAnimationMovesState.comboAttack_3_weapon:
			case eAnimationMovesState.comboAttack_4_weapon:
			case eAnimationMovesState.comboAttack_9_weapon:
				return eCharacterStates.MEDIUM_COMBO;

			case eAnimationMovesState.comboAttack_5_ShortCinematic:
			case eAnimationMovesState.comboAttack_6_Projectile:
			case eAnimationMovesState.comboAttack_7_CinematicBite:
			case eAnimationMovesState.comboAttack_8_KnockDown:
			case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
			case eAnimationMovesState.comboAttack_6_Projectile_weapon:
			case eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
			case eAnimationMovesState.comboAttack_8_KnockDown_weapon:
				return eCharacterStates.HEAVY_COMBO;

			case eAnimationMovesState.comboAttack_10:
			case eAnimationMovesState.comboAttack_11:
			case eAnimationMovesState.comboAttack_12:
			case eAnimationMovesState.comboAttack_13:
			case eAnimationMovesState.comboAttack_14:
			case eAnimationMovesState.comboAttack_10_weapon:
			case eAnimationMovesState.comboAttack_11_weapon:
			case eAnimationMovesState.comboAttack_12_weapon:
			case eAnimationMovesState.comboAttack_13_weapon:
			case eAnimationMovesState.comboAttack_14_weapon:
				return eCharacterStates.CLASS_COMBO;

			case eAnimationMovesState.sp1_noweapon:
			case eAnimationMovesState.sp1_weapon:
				return eCharacterStates.SPMOVE1;

			case eAnimationMovesState.sp2_noweapon:
			case eAnimationMovesState.sp2_weapon:
				return eCharacterStates.SPMOVE2;

			case eAnimationMovesState.sp3_noweapon:
			case eAnimationMovesState.sp3_weapon:
				return eCharacterStates.SPMOVE3;

			case eAnimationMovesState.ripoff_noweapon:
			case eAnimationMovesState.ripoff_weapon:
				return eCharacterStates.RIP_OFF;

			case eAnimationMovesState.blockingCrouchingHit:
			case eAnimationMovesState.blockingHighHit:
			case eAnimationMovesState.blockingLowHit:
			case eAnimationMovesState.blockingAirHit:
			case eAnimationMovesState.getHitCrouching:
			case eAnimationMovesState.getHitHigh:
			case eAnimationMovesState.getHitLow:
			case eAnimationMovesState.getHitHighKnockdown:
			case eAnimationMovesState.getHitHighLowKnockdown:
			case eAnimationMovesState.getHitAir:
			case eAnimationMovesState.getHitCrumple:
			case eAnimationMovesState.getHitKnockBack:
			case eAnimationMovesState.getHitSweep:
			case eAnimationMovesState.comboAttack_5_ShortCinematic_reaction:
			case eAnimationMovesState.comboAttack_7_CinematicBite_reaction:
			case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon_reaction:
			case eAnimationMovesState.comboAttack_7_CinematicBite_weapon_reaction:
			case eAnimationMovesState.sp1_noweapon_reaction:
			case eAnimationMovesState.sp1_weapon_reaction:
			case eAnimationMovesState.sp2_noweapon_reaction:
			case eAnimationMovesState.sp2_weapon_reaction:
			case eAnimationMovesState.sp3_noweapon_reaction:
			case eAnimationMovesState.sp3_weapon_reaction:
			case eAnimationMovesState.ripoff_noweapon_reaction:
			case eAnimationMovesState.ripoff_weapon_reaction:
				return eCharacterStates.REACTION;

			case eAnimationMovesState.fallDown:
				return eCharacterStates.DOWN;

			case eAnimationMovesState.ralletec_intro:
				return eCharacterStates.INTRO;

			case eAnimationMovesState.ralletec_taunt:
				return eCharacterStates.TAUNT;

			case eAnimationMovesState.ralletec_groggy:
				return eCharacterStates.GROGGY;

			case eAnimationMovesState.ralletec_win:
				return eCharacterStates.WIN;
		}
		// Any animation state not listed maps to NONE, and a change into NONE is still passed to
		// the achievement check for player 1.
		return eCharacterStates.NONE;
	}
}
