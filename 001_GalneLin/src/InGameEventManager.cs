using UnityEngine;
using GalneLin;
using Custom.UFE;

/// <summary>
/// Relays one fighter's in-fight happenings to subscribers through public delegate fields, one
/// field per kind of happening. The Monitor methods take an animation state or a value, choose the
/// matching field, and invoke it only when it is non-null, so a kind with no subscriber is skipped
/// without error. A delegate field can hold several handlers; they run in the order they were
/// added, and an exception from one stops the ones after it. Several Monitor methods accept the
/// same states and sort them into different categories, so the caller decides which ones to call.
/// </summary>
[System.Serializable]
public class InGameEventManager
{
	/// <summary>
	/// Stored by the constructor and never reassigned in this class; MonitorMySpecialBlocked reads
	/// its transform, so it must be non-null by then.
	/// </summary>
	CharacterController m_PlayerController;
	/// <summary>
	/// Held only to be returned by OppController; no method here reads it otherwise.
	/// </summary>
	CharacterController m_OpponentController;

	/// <summary>
	/// Each pair of fields below has an unarmed (NoWeapon) and an armed (Weapon) variant, chosen by
	/// whether the incoming state carries the _weapon suffix.
	/// </summary>
	public MyDelegates.DelegateVoid m_ExecuteBasicAttackNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteBasicAttackWeapon;
	
	public MyDelegates.DelegateVoid m_ExecuteMediumComboNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteMediumComboWeapon;
	
	public MyDelegates.DelegateVoid m_ExecuteClassComboNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteClassComboWeapon;
	
	public MyDelegates.DelegateVoid m_ExecuteShortCinematicComboNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteShortCinematicComboWeapon;
	
	public MyDelegates.DelegateVoid m_ExecuteProjectileComboNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteProjectileComboWeapon;

	public MyDelegates.DelegateVoid m_ExecuteCinematicBiteComboNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteCinematicBiteComboWeapon;
	
	public MyDelegates.DelegateVoid m_ExecuteKnockDownComboNoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteKnockDownComboWeapon;
	
	/// <summary>
	/// Receives the exact attack state from MonitorUniqueAttacks, unlike the parameterless execute
	/// fields, which only say which group matched.
	/// </summary>
	public MyDelegates.DelegateVoidSingleParam<eAnimationMovesState> m_HandleIndividualAttacks;
	/// <summary>
	/// Receives true for attack states and false for reaction states from
	/// MonitorConsecutiveAnimationStates.
	/// </summary>
	public MyDelegates.DelegateVoidSingleParam<bool> m_HandleConsecutiveAttacks;
	/// <summary>
	/// Receives every state passed to MonitorNewAnimationInfo, unfiltered, together with the
	/// caller's time stamp.
	/// </summary>
	public MyDelegates.DelegateVoidDualParam<eAnimationMovesState, float> m_HandleNewAnimationInfo;
	
	public MyDelegates.DelegateVoid m_ClassComboCompleted;
	public MyDelegates.DelegateVoid m_ShortCinematicComboCompleted;
	public MyDelegates.DelegateVoid m_ProjectileComboCompleted;
	public MyDelegates.DelegateVoid m_CinematicBiteComboCompleted;
	public MyDelegates.DelegateVoid m_KnockDownComboCompleted;
	/// <summary>
	/// Raised after the specific completion event of combos 5 through 8, so a handler here sees all
	/// four of those combos but not the class combos.
	/// </summary>
	public MyDelegates.DelegateVoid m_HeavyComboCompleted;
	
	/// <summary>
	/// The three reaction fields below and the three projectile reaction fields share one state
	/// grouping; which set fires depends on whether MonitorCommonReactions or
	/// MonitorProjectileReactions is called.
	/// </summary>
	public MyDelegates.DelegateVoid m_IsInBlockReaction;
	public MyDelegates.DelegateVoid m_IsInKnockDownReaction;
	public MyDelegates.DelegateVoid m_IsInNormalReaction;
	public MyDelegates.DelegateVoid m_IsInProjectileReaction;
	public MyDelegates.DelegateVoid m_IsInProjectileKnockDownReaction;
	public MyDelegates.DelegateVoid m_IsInProjectileBlockReaction;
	
	public MyDelegates.DelegateVoid m_StartFight;
	public MyDelegates.DelegateVoid m_EndFight;
	public MyDelegates.DelegateVoid m_WinFight;
	public MyDelegates.DelegateVoid m_LoseFight;
	
	public MyDelegates.DelegateVoid m_ExecuteSpecialMove1_NoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteSpecialMove1_Weapon;
	
	public MyDelegates.DelegateVoid m_ExecuteSpecialMove2_NoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteSpecialMove2_Weapon;
	
	public MyDelegates.DelegateVoid m_ExecuteSpecialMove3_NoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteSpecialMove3_Weapon;

	public MyDelegates.DelegateVoid m_ExecuteRipOffMove_NoWeapon;
	public MyDelegates.DelegateVoid m_ExecuteRipOffMove_Weapon;
	
	public MyDelegates.DelegateVoid m_MySpecialBlocked;
	
	public MyDelegates.DelegateVoid m_SpecialMove1Completed;
	public MyDelegates.DelegateVoid m_SpecialMove2Completed;
	public MyDelegates.DelegateVoid m_SpecialMove3Completed;
	
	/// <summary>
	/// Receives the three gauge values in the order sp1, sp2, sp3 from MonitorMySPGaugeFilling.
	/// </summary>
	public MyDelegates.DelegateVoidTrippleParam<float, float, float> m_MySPGaugeFilledInFight;
	/// <summary>
	/// Raised from MonitorMyHealthAtSpecificValue on every call whose value is at or below zero,
	/// not just on the first.
	/// </summary>
	public MyDelegates.DelegateVoid m_MyHealthIsZero;
	public MyDelegates.DelegateVoid m_MyLoseOnTimerEnd;

	public MyDelegates.DelegateVoidSingleParam<CharacterController.eSpecialMoves> m_SpDamageMAXInReaction;
	/// <summary>
	/// Arguments in order: health value, hit transform, whether the fighter was blocking, and the
	/// animation state at the hit.
	/// </summary>
	public MyDelegates.DelegateVoidQuadParam<float, Transform, bool, Custom.UFE.eAnimationMovesState> m_IAmDamagedOnHit;
	public MyDelegates.DelegateVoidSingleParam<float> m_MyHealthGained;
	public MyDelegates.DelegateVoidSingleParam<float> m_MyHealthDepleted;
	
	public MyDelegates.DelegateVoidSingleParam<Custom.UFE.eAnimationMovesState> m_FinishingMoveExecuted;
	public MyDelegates.DelegateVoid m_MyTauntDone;
	
	/// <summary>
	/// Receives one call per recognised button in a move's buttonExecution list.
	/// </summary>
	public MyDelegates.DelegateVoidSingleParam<Custom.UFE.ButtonPress> m_ProcessComboInputButtonPress;
	
	/// <summary>
	/// The boost activation and deactivation fields receive only the boost's BoostStringID, not the
	/// boost object.
	/// </summary>
	public MyDelegates.DelegateVoidSingleParam<string> m_BoostActivatedInFight;
	public MyDelegates.DelegateVoidSingleParam<string> m_BoostDeactivatedInFight;
	
	public MyDelegates.DelegateVoidSingleParam<BaseCharacterPassive> m_MyPassiveActivated;
	public MyDelegates.DelegateVoidSingleParam<BaseCharacterPassive> m_MyPassiveDeactivated;
	
	public MyDelegates.DelegateVoid m_ControlListChecked;
	public MyDelegates.DelegateVoid m_ChallengesChecked;
	
	/****
	*	FUNCTION THAT WILL OVERRIDE THE DEFAULT CONSTRUCTOR
	****/ 
    public InGameEventManager(CharacterController a_PlayerController, CharacterController a_OpponentController)
    {
		// The references are stored as given, with no null check; the properties below return them
		// unchanged.
		m_PlayerController = a_PlayerController;
		m_OpponentController = a_OpponentController;
    }
	
	/// <summary>
	/// Returns the controller passed as the first constructor argument.
	/// </summary>
	public CharacterController MyController
	{
		get
		{
			return m_PlayerController;
		}
	}
	
	/// <summary>
	/// Returns the controller passed as the second constructor argument.
	/// </summary>
	public CharacterController OppController
	{
		get
		{
			return m_OpponentController;
		}
	}

    /****
    * 	DESTRUCTOR
    ****/
    ~InGameEventManager()
    {
    }
	
	/// <summary>
	/// Raises m_StartFight first, so subscribers run before the analytics call, and that call is
	/// made whether or not anyone subscribed.
	/// </summary>
	public void FightStart()
	{
		if(m_StartFight != null)
			m_StartFight();
		
		// Tutorial fights raise the start event but send no analytics.
		if(GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT)
		{
			// Builds an "<normal>_<sp>" boost label in which a missing boost becomes "NULL". For
			// example, a normal boost with ID "A" and no SP boost gives "A_NULL", and no boosts at
			// all gives "NULL_NULL".
			string l_strBoostUi = "NULL";
			
			if(GalneLin.GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
				l_strBoostUi = GalneLin.GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
			
			// The separator is appended whether or not the normal boost exists, so the label
			// always has two parts.
			l_strBoostUi += "_";
			if(GalneLin.GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
				l_strBoostUi += GalneLin.GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
			else
				l_strBoostUi += "NULL";
				
			// Reports the current game mode, fight mode, selected zombie config and the boost
			// label built above.
			AnalyticsEventHandler.FightStart(
			                                (GalneLin.LeagueMode) GameManager.Instance.CurrentGameMode, 
			                                GameManager.Instance.CurrentFightMode, 
			                                 GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig,
			                                 l_strBoostUi);	
		}
	}
	
	/// <summary>
	/// Plain relays: each of these fight outcome methods only invokes its field.
	/// </summary>
	public void FightEnd()
	{
		if(m_EndFight != null)
			m_EndFight();
	}
	
	public void FightWin()
	{
		if(m_WinFight != null)
			m_WinFight();
	}
	
	public void FightLose()
	{
		if(m_LoseFight != null)
			m_LoseFight();
	}
	
	/// <summary>
	/// Sorts non-cinematic, non-projectile attack states into basic, medium, knockdown and class
	/// groups. States 5, 6 and 7, the special moves, the reactions and all other states match no
	/// case and raise nothing here.
	/// </summary>
	public void MonitorBasicMediumClassComboKnockDownAttacks(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch (a_eAnimMoveState)
		{
		// Basic attacks 1 through 6 without a weapon.
		case Custom.UFE.eAnimationMovesState.basicAttack_1:
		case Custom.UFE.eAnimationMovesState.basicAttack_2:
		case Custom.UFE.eAnimationMovesState.basicAttack_3:
		case Custom.UFE.eAnimationMovesState.basicAttack_4:
		case Custom.UFE.eAnimationMovesState.basicAttack_5:
		case Custom.UFE.eAnimationMovesState.basicAttack_6:
				if(m_ExecuteBasicAttackNoWeapon != null)
					m_ExecuteBasicAttackNoWeapon();
										
			break;
				


		case Custom.UFE.eAnimationMovesState.basicAttack_1_weapon:
		case Custom.UFE.eAnimationMovesState.basicAttack_2_weapon:
		case Custom.UFE.eAnimationMovesState.basicAttack_3_weapon:
		case Custom.UFE.eAnimationMovesState.basicAttack_4_weapon:
		case Custom.UFE.eAnimationMovesState.basicAttack_5_weapon:
		case Custom.UFE.eAnimationMovesState.basicAttack_6_weapon:
				if(m_ExecuteBasicAttackWeapon != null)
					m_ExecuteBasicAttackWeapon();
										
			break;
			
			

        // Medium combos are combos 1 to 4 plus combo 9; combo 8 and combos 10 to 14 have their own
        // groups below.
        case Custom.UFE.eAnimationMovesState.comboAttack_1:
        case Custom.UFE.eAnimationMovesState.comboAttack_2:
        case Custom.UFE.eAnimationMovesState.comboAttack_3:
        case Custom.UFE.eAnimationMovesState.comboAttack_4:
        case Custom.UFE.eAnimationMovesState.comboAttack_9:
				if(m_ExecuteMediumComboNoWeapon != null)
					m_ExecuteMediumComboNoWeapon();
												
			break;
				


        case Custom.UFE.eAnimationMovesState.comboAttack_1_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_2_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_3_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_4_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_9_weapon:
				if(m_ExecuteMediumComboWeapon != null)
					m_ExecuteMediumComboWeapon();
												
			break;
		
		

        // The knockdown combo has a single state per variant, so this is not a case list.
        case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown:
			if(m_ExecuteKnockDownComboNoWeapon != null)
					m_ExecuteKnockDownComboNoWeapon();
			
			break;

        case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown_weapon:
			if(m_ExecuteKnockDownComboWeapon != null)
					m_ExecuteKnockDownComboWeapon();
			
			break;
			
			

        // Combos 10 to 14 form the class combo group, the same set that
        // MonitorActionMoveCompletion reports through m_ClassComboCompleted.
        case Custom.UFE.eAnimationMovesState.comboAttack_10:
        case Custom.UFE.eAnimationMovesState.comboAttack_11:
        case Custom.UFE.eAnimationMovesState.comboAttack_12:
        case Custom.UFE.eAnimationMovesState.comboAttack_13:
        case Custom.UFE.eAnimationMovesState.comboAttack_14:
				if(m_ExecuteClassComboNoWeapon != null)
					m_ExecuteClassComboNoWeapon();
			
			break;
				


        case Custom.UFE.eAnimationMovesState.comboAttack_10_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_11_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_12_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_13_weapon:
        case Custom.UFE.eAnimationMovesState.comboAttack_14_weapon:
				if(m_ExecuteClassComboWeapon != null)
					m_ExecuteClassComboWeapon();
			
			break;
		}
	}
	
	/// <summary>
	/// Handles the cinematic combos (5 and 7), specials 1 to 3 and the rip-off move, each with its
	/// own field per variant. The projectile combo (6) is handled by MonitorProjectileCombos, and
	/// every other state raises nothing.
	/// </summary>
	public void MonitorCinematicCombosAndSpecialMoves(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch (a_eAnimMoveState)
		{
	    case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic:
			if(m_ExecuteShortCinematicComboNoWeapon != null)
					m_ExecuteShortCinematicComboNoWeapon();
			
			break;
			
			
			
		case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
			if(m_ExecuteShortCinematicComboWeapon != null)
					m_ExecuteShortCinematicComboWeapon();
			
			break;
			
			
			
	    case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite:
			if(m_ExecuteCinematicBiteComboNoWeapon != null)
					m_ExecuteCinematicBiteComboNoWeapon();
			
			break;
			
			
			
		case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
			if(m_ExecuteCinematicBiteComboWeapon != null)
					m_ExecuteCinematicBiteComboWeapon();
			
			break;
			
			
			
	    // Special moves map one state to one field, so sp1 with and without a weapon reach
	    // different subscribers.
	    case Custom.UFE.eAnimationMovesState.sp1_noweapon:
			if(m_ExecuteSpecialMove1_NoWeapon != null)
				m_ExecuteSpecialMove1_NoWeapon();
			
			break;
				


        case Custom.UFE.eAnimationMovesState.sp1_weapon:
			if(m_ExecuteSpecialMove1_Weapon != null)
				m_ExecuteSpecialMove1_Weapon();
			
			break;
				


        case Custom.UFE.eAnimationMovesState.sp2_noweapon:
			if(m_ExecuteSpecialMove2_NoWeapon != null)
				m_ExecuteSpecialMove2_NoWeapon();
			
			break;
				


        case Custom.UFE.eAnimationMovesState.sp2_weapon:
			if(m_ExecuteSpecialMove2_Weapon != null)
				m_ExecuteSpecialMove2_Weapon();
			
			break;
			


        case Custom.UFE.eAnimationMovesState.sp3_noweapon:
			if(m_ExecuteSpecialMove3_NoWeapon != null)
				m_ExecuteSpecialMove3_NoWeapon();
			
			break;
				


        case Custom.UFE.eAnimationMovesState.sp3_weapon:
			if(m_ExecuteSpecialMove3_Weapon != null)
				m_ExecuteSpecialMove3_Weapon();
			
			break;
			
			

        case Custom.UFE.eAnimationMovesState.ripoff_noweapon:
			if(m_ExecuteRipOffMove_NoWeapon != null)
				m_ExecuteRipOffMove_NoWeapon();
			
			break;
			

        case Custom.UFE.eAnimationMovesState.ripoff_weapon:
			if(m_ExecuteRipOffMove_Weapon != null)
				m_ExecuteRipOffMove_Weapon();
			
			break;
		}
	}
	
	/// <summary>
	/// The event fires before the log line. If m_PlayerController is null, subscribers still run,
	/// and then reading transform throws.
	/// </summary>
	public void MonitorMySpecialBlocked()
	{
		if(m_MySpecialBlocked != null)
			m_MySpecialBlocked();
		// Logs the player controller's object name, so it is clear which fighter's special was
		// blocked.
		Debug.Log(m_PlayerController.transform.name + " My Special Blocked");
	}
	
	/// <summary>
	/// Only combo 6, in both variants, is recognised; every other state passes through silently.
	/// </summary>
	public void MonitorProjectileCombos(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch (a_eAnimMoveState)
		{
			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile:
				if(m_ExecuteProjectileComboNoWeapon != null)
					m_ExecuteProjectileComboNoWeapon();
				
				break;

			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile_weapon:
				if(m_ExecuteProjectileComboWeapon != null)
					m_ExecuteProjectileComboWeapon();
				
				break;
		}
	}
	
	/// <summary>
	/// The same three groups as MonitorCommonReactions, routed to the projectile reaction fields:
	/// block hits, knockdown or knockback hits, and ordinary hits.
	/// </summary>
	public void MonitorProjectileReactions(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch (a_eAnimMoveState)
		{
			case Custom.UFE.eAnimationMovesState.blockingCrouchingHit:
			case Custom.UFE.eAnimationMovesState.blockingHighHit:
			case Custom.UFE.eAnimationMovesState.blockingLowHit:
			case Custom.UFE.eAnimationMovesState.blockingAirHit:
				if(m_IsInProjectileBlockReaction != null)
					m_IsInProjectileBlockReaction();
				
				break;
			

			// getHitKnockBack is grouped with the knockdowns, so a knockback raises the knockdown
			// reaction.
			case Custom.UFE.eAnimationMovesState.getHitHighKnockdown:
			case Custom.UFE.eAnimationMovesState.getHitHighLowKnockdown:
			case Custom.UFE.eAnimationMovesState.getHitKnockBack:
				if(m_IsInProjectileKnockDownReaction != null)
					m_IsInProjectileKnockDownReaction();
				
				break;
				

			case Custom.UFE.eAnimationMovesState.getHitCrouching:
			case Custom.UFE.eAnimationMovesState.getHitHigh:
			case Custom.UFE.eAnimationMovesState.getHitLow:
			case Custom.UFE.eAnimationMovesState.getHitCrumple:
			case Custom.UFE.eAnimationMovesState.getHitSweep:
				if(m_IsInProjectileReaction != null)
					m_IsInProjectileReaction();
				
				break;
		}
	}
	
	/// <summary>
	/// Block hits go to the block reaction, knockdown and knockback hits to the knockdown reaction,
	/// and the other five hit states to the normal reaction. Any other state, including the
	/// special-move reaction states, raises nothing.
	/// </summary>
	public void MonitorCommonReactions(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch (a_eAnimMoveState)
		{
			case Custom.UFE.eAnimationMovesState.blockingCrouchingHit:
			case Custom.UFE.eAnimationMovesState.blockingHighHit:
			case Custom.UFE.eAnimationMovesState.blockingLowHit:
			case Custom.UFE.eAnimationMovesState.blockingAirHit:
				if(m_IsInBlockReaction != null)
					m_IsInBlockReaction();
				
				break;
			

			case Custom.UFE.eAnimationMovesState.getHitHighKnockdown:
			case Custom.UFE.eAnimationMovesState.getHitHighLowKnockdown:
			case Custom.UFE.eAnimationMovesState.getHitKnockBack:
				if(m_IsInKnockDownReaction != null)
					m_IsInKnockDownReaction();
				
				break;
				

			case Custom.UFE.eAnimationMovesState.getHitCrouching:
			case Custom.UFE.eAnimationMovesState.getHitHigh:
			case Custom.UFE.eAnimationMovesState.getHitLow:
			case Custom.UFE.eAnimationMovesState.getHitCrumple:
			case Custom.UFE.eAnimationMovesState.getHitSweep:
				if(m_IsInNormalReaction != null)
					m_IsInNormalReaction();

				break;
		}
	}

	/// <summary>
	/// Forwards the state itself for every attack state: basic 1 to 6, combos 1 to 14 and specials
	/// 1 to 3, each with and without a weapon. Rip-off moves, reactions and other states are not
	/// forwarded.
	/// </summary>
	public void MonitorUniqueAttacks(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch  (a_eAnimMoveState)
		{
			case Custom.UFE.eAnimationMovesState.basicAttack_1:
			case Custom.UFE.eAnimationMovesState.basicAttack_2:
			case Custom.UFE.eAnimationMovesState.basicAttack_3:
			case Custom.UFE.eAnimationMovesState.basicAttack_4:
			case Custom.UFE.eAnimationMovesState.basicAttack_5:
			case Custom.UFE.eAnimationMovesState.basicAttack_6:

			case Custom.UFE.eAnimationMovesState.comboAttack_1:
			case Custom.UFE.eAnimationMovesState.comboAttack_2:
			case Custom.UFE.eAnimationMovesState.comboAttack_3:
			case Custom.UFE.eAnimationMovesState.comboAttack_4:
			case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic:
			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile:
			case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite:
			case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown:
			case Custom.UFE.eAnimationMovesState.comboAttack_9:
			case Custom.UFE.eAnimationMovesState.comboAttack_10:
			case Custom.UFE.eAnimationMovesState.comboAttack_11:
			case Custom.UFE.eAnimationMovesState.comboAttack_12:
			case Custom.UFE.eAnimationMovesState.comboAttack_13:
			case Custom.UFE.eAnimationMovesState.comboAttack_14:

			case Custom.UFE.eAnimationMovesState.sp1_noweapon:
			case Custom.UFE.eAnimationMovesState.sp1_weapon:
			case Custom.UFE.eAnimationMovesState.sp2_noweapon:
			case Custom.UFE.eAnimationMovesState.sp2_weapon:
			case Custom.UFE.eAnimationMovesState.sp3_noweapon:
			case Custom.UFE.eAnimationMovesState.sp3_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_1_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_2_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_3_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_4_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_5_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_6_weapon:
				
			case Custom.UFE.eAnimationMovesState.comboAttack_1_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_2_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_3_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_4_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_9_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_10_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_11_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_12_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_13_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_14_weapon:
				
				if(m_HandleIndividualAttacks != null)
					m_HandleIndividualAttacks(a_eAnimMoveState);
				
				break;
        }
	}
	
	/// <summary>
	/// Sends true for the same attack set that MonitorUniqueAttacks accepts, sends false for block,
	/// hit and special reaction states, and makes no call for anything else, such as rip-off, taunt
	/// or intro.
	/// </summary>
	public void MonitorConsecutiveAnimationStates(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		switch (a_eAnimMoveState)
		{
			// The attack groups are listed as separate cases, but every one of them sends true;
			// merging or splitting them changes nothing unless their arguments start to differ.
			case Custom.UFE.eAnimationMovesState.basicAttack_1:
			case Custom.UFE.eAnimationMovesState.basicAttack_2:
			case Custom.UFE.eAnimationMovesState.basicAttack_3:
			case Custom.UFE.eAnimationMovesState.basicAttack_4:
			case Custom.UFE.eAnimationMovesState.basicAttack_5:
			case Custom.UFE.eAnimationMovesState.basicAttack_6:
			
			case Custom.UFE.eAnimationMovesState.basicAttack_1_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_2_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_3_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_4_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_5_weapon:
			case Custom.UFE.eAnimationMovesState.basicAttack_6_weapon:
				
				if(m_HandleConsecutiveAttacks != null)
					m_HandleConsecutiveAttacks(true);
				
				break;
			

			case Custom.UFE.eAnimationMovesState.comboAttack_1:
			case Custom.UFE.eAnimationMovesState.comboAttack_2:
			case Custom.UFE.eAnimationMovesState.comboAttack_3:
			case Custom.UFE.eAnimationMovesState.comboAttack_4:
			case Custom.UFE.eAnimationMovesState.comboAttack_9:
			case Custom.UFE.eAnimationMovesState.comboAttack_10:
			case Custom.UFE.eAnimationMovesState.comboAttack_11:
			case Custom.UFE.eAnimationMovesState.comboAttack_12:
			case Custom.UFE.eAnimationMovesState.comboAttack_13:
			case Custom.UFE.eAnimationMovesState.comboAttack_14:
            
			case Custom.UFE.eAnimationMovesState.comboAttack_1_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_2_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_3_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_4_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_9_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_10_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_11_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_12_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_13_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_14_weapon:
				
				if(m_HandleConsecutiveAttacks != null)
					m_HandleConsecutiveAttacks(true);
				
				break;
			
				
				
			case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic:
			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile:
			case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite:
			case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown:
			case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
			case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown_weapon:
				
				if(m_HandleConsecutiveAttacks != null)
					m_HandleConsecutiveAttacks(true);
				
				break;
				


            case Custom.UFE.eAnimationMovesState.sp1_noweapon:
	        case Custom.UFE.eAnimationMovesState.sp1_weapon:
	        case Custom.UFE.eAnimationMovesState.sp2_noweapon:
	        case Custom.UFE.eAnimationMovesState.sp2_weapon:
	        case Custom.UFE.eAnimationMovesState.sp3_noweapon:
	        case Custom.UFE.eAnimationMovesState.sp3_weapon:
				
				if(m_HandleConsecutiveAttacks != null)
					m_HandleConsecutiveAttacks(true);
			break;
				

			// Twelve standard block and hit states send false, matching the union of the three
			// reaction groups in MonitorCommonReactions.
			case Custom.UFE.eAnimationMovesState.blockingCrouchingHit:
			case Custom.UFE.eAnimationMovesState.blockingHighHit:
			case Custom.UFE.eAnimationMovesState.blockingLowHit:
			case Custom.UFE.eAnimationMovesState.blockingAirHit:
				
			case Custom.UFE.eAnimationMovesState.getHitCrouching:
			case Custom.UFE.eAnimationMovesState.getHitHigh:
			case Custom.UFE.eAnimationMovesState.getHitLow:
				
			case Custom.UFE.eAnimationMovesState.getHitHighKnockdown:
			case Custom.UFE.eAnimationMovesState.getHitHighLowKnockdown:
				
			case Custom.UFE.eAnimationMovesState.getHitCrumple:
			case Custom.UFE.eAnimationMovesState.getHitKnockBack:
			case Custom.UFE.eAnimationMovesState.getHitSweep:
				
				if(m_HandleConsecutiveAttacks != null)
					m_HandleConsecutiveAttacks(false);			
			break;
				

			// Reactions to the opponent's special moves also send false, although the two reaction
			// monitors ignore these states.
			case Custom.UFE.eAnimationMovesState.sp1_noweapon_reaction:
	        case Custom.UFE.eAnimationMovesState.sp1_weapon_reaction:
	        case Custom.UFE.eAnimationMovesState.sp2_noweapon_reaction:
	        case Custom.UFE.eAnimationMovesState.sp2_weapon_reaction:
	        case Custom.UFE.eAnimationMovesState.sp3_noweapon_reaction:
	        case Custom.UFE.eAnimationMovesState.sp3_weapon_reaction:
				
				if(m_HandleConsecutiveAttacks != null)
					m_HandleConsecutiveAttacks(false);			
			break;
			
		}
	}
	
	/// <summary>
	/// No filtering: every state reaches m_HandleNewAnimationInfo together with the time stamp the
	/// caller supplies.
	/// </summary>
	public void MonitorNewAnimationInfo(Custom.UFE.eAnimationMovesState _eAnimMoveState, float _fTimeStamp)
	{
		if(m_HandleNewAnimationInfo != null)
			m_HandleNewAnimationInfo(_eAnimMoveState, _fTimeStamp);
	}
	
	/*
		AS OF NOW, SPECIAL MOVE HANDLING WILL ALSO LIE HERE
	*/
	public void MonitorActionMoveCompletion(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		// Specials map each pair of variants to one completion event. Combos 5 to 8 raise their
		// own event and then m_HeavyComboCompleted. Combos 10 to 14 raise only
		// m_ClassComboCompleted. Basic and medium attacks raise nothing.
		switch (a_eAnimMoveState)
		{
			// Both sp1 variants report the same completion, unlike the start events, which are
			// split by weapon.
			case Custom.UFE.eAnimationMovesState.sp1_noweapon:
	        case Custom.UFE.eAnimationMovesState.sp1_weapon:
				if(m_SpecialMove1Completed != null)
					m_SpecialMove1Completed();
				
				break;
				
				
			case Custom.UFE.eAnimationMovesState.sp2_noweapon:
	        case Custom.UFE.eAnimationMovesState.sp2_weapon:
				if(m_SpecialMove2Completed != null)
					m_SpecialMove2Completed();
				
				break;
				
				
			case Custom.UFE.eAnimationMovesState.sp3_noweapon:
	        case Custom.UFE.eAnimationMovesState.sp3_weapon:
				if(m_SpecialMove3Completed != null)
					m_SpecialMove3Completed();
				
				break;
				
				
			// The specific completion is raised before the shared heavy completion, so a heavy
			// handler can rely on the specific one having already run.
			case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic:
			case Custom.UFE.eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
				if(m_ShortCinematicComboCompleted != null)
					m_ShortCinematicComboCompleted();
				
				if(m_HeavyComboCompleted != null)
					m_HeavyComboCompleted();
				
				break;
				


		    case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile:
			case Custom.UFE.eAnimationMovesState.comboAttack_6_Projectile_weapon:
				if(m_ProjectileComboCompleted != null)
					m_ProjectileComboCompleted();

				if(m_HeavyComboCompleted != null)
					m_HeavyComboCompleted();
				
				break;
				

			// The cinematic bite states raise the cinematic bite completion event.
			case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite:
			case Custom.UFE.eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
				if(m_CinematicBiteComboCompleted != null)
					m_CinematicBiteComboCompleted();

				if(m_HeavyComboCompleted != null)
					m_HeavyComboCompleted();
				
				break;
				
				
			case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown:
			case Custom.UFE.eAnimationMovesState.comboAttack_8_KnockDown_weapon:
				if(m_KnockDownComboCompleted != null)
					m_KnockDownComboCompleted();

				if(m_HeavyComboCompleted != null)
					m_HeavyComboCompleted();
				
				break;
				
				
			// Class combos do not raise m_HeavyComboCompleted.
			case Custom.UFE.eAnimationMovesState.comboAttack_10:
            case Custom.UFE.eAnimationMovesState.comboAttack_11:
            case Custom.UFE.eAnimationMovesState.comboAttack_12:
            case Custom.UFE.eAnimationMovesState.comboAttack_13:
            case Custom.UFE.eAnimationMovesState.comboAttack_14:
            case Custom.UFE.eAnimationMovesState.comboAttack_10_weapon:
            case Custom.UFE.eAnimationMovesState.comboAttack_11_weapon:
            case Custom.UFE.eAnimationMovesState.comboAttack_12_weapon:
            case Custom.UFE.eAnimationMovesState.comboAttack_13_weapon:
            case Custom.UFE.eAnimationMovesState.comboAttack_14_weapon:
				if(m_ClassComboCompleted != null)
					m_ClassComboCompleted();
				
				break;
		}
	}
	
	/// <summary>
	/// Only the ralletec_taunt state is handled. Intro, win and groggy states pass through without
	/// raising anything.
	/// </summary>
	public void MonitorIntroWinGroggyAndTaunt(Custom.UFE.eAnimationMovesState a_eAnimMoveState)
	{
		// Any other state returns without effect.
		if(a_eAnimMoveState == eAnimationMovesState.ralletec_taunt)
		{
			if(m_MyTauntDone != null)
				m_MyTauntDone();
		}
	}

	/// <summary>
	/// Walks the move's buttonExecution array in order and forwards each listed button value, once
	/// per occurrence, so a button that appears twice is forwarded twice. An empty array raises
	/// nothing, a null array throws on Length, and a value outside the eighteen listed cases is
	/// skipped.
	/// </summary>
	public void MonitorAttacksForDifferentInputsUsed(Custom.UFE.MoveInfo a_CurrentMoveInfo)
	{		
		for(int i = 0; i < a_CurrentMoveInfo.buttonExecution.Length; i++)
		{
			switch(a_CurrentMoveInfo.buttonExecution[i])
			{
				case Custom.UFE.ButtonPress.Button1_Tap:
				case Custom.UFE.ButtonPress.Button2_LeftSwipe:
				case Custom.UFE.ButtonPress.Button3_RightSwipe:
				case Custom.UFE.ButtonPress.Button4_UpSwipe:
				case Custom.UFE.ButtonPress.Button5_DownSwipe:
				case Custom.UFE.ButtonPress.Button6_DoubleSwipeUp:
				case Custom.UFE.ButtonPress.Button7_DoubleSwipeDown:
				case Custom.UFE.ButtonPress.Button8_TwoFingerHold:
				case Custom.UFE.ButtonPress.Button9_Special1:
				case Custom.UFE.ButtonPress.Button10_Special2:
				case Custom.UFE.ButtonPress.Button11_Forward:
				case Custom.UFE.ButtonPress.Button12_Backward:
				case Custom.UFE.ButtonPress.Button13_Special3:
				case Custom.UFE.ButtonPress.Button14_RipOff:
				case Custom.UFE.ButtonPress.Button15_Taunt:
				case Custom.UFE.ButtonPress.Button16_Groggy:
				case Custom.UFE.ButtonPress.Button17_Win:
				case Custom.UFE.ButtonPress.Button18_Intro:
				
					if(m_ProcessComboInputButtonPress != null)
						m_ProcessComboInputButtonPress(a_CurrentMoveInfo.buttonExecution[i]);
					
					break;
			}
		}
	}
	
	/// <summary>
	/// Forwards the state unconditionally; the caller decides what counts as a finishing move.
	/// </summary>
	public void MonitorForFinishingMove(Custom.UFE.eAnimationMovesState a_eAnimState)
	{
		if(m_FinishingMoveExecuted != null)
			m_FinishingMoveExecuted(a_eAnimState);
	}

	/// <summary>
	/// The three values are passed through unchanged, with no range check.
	/// </summary>
	public void MonitorMySPGaugeFilling(float a_currentSp1, float a_currentSp2, float a_currentSp3)
	{
		if(m_MySPGaugeFilledInFight != null)
			m_MySPGaugeFilledInFight(a_currentSp1, a_currentSp2, a_currentSp3);
	}

	/// <summary>
	/// Fires only for values at or below zero. For example, 0.5 raises nothing, while both 0 and -3
	/// raise m_MyHealthIsZero, on every such call.
	/// </summary>
	public void MonitorMyHealthAtSpecificValue(float _healthVal)
	{
		// The null check comes first, so with no subscriber the health value is never compared.
		if(m_MyHealthIsZero != null && _healthVal <= 0)
			m_MyHealthIsZero();
	}
	
	public void MonitorMyLoseOnTimerEnd()
	{
		if(m_MyLoseOnTimerEnd != null)
			m_MyLoseOnTimerEnd();
	}
	
	/// <summary>
	/// Pure relay of the four hit details, in the same order as the delegate's parameters.
	/// </summary>
	public void MonitorMyDamageOnHit(float _healthVal, Transform _hitTransform, bool _isInBlock, Custom.UFE.eAnimationMovesState _animState)
	{
		if(m_IAmDamagedOnHit != null)
			m_IAmDamagedOnHit(_healthVal, _hitTransform, _isInBlock, _animState);
	}

	/// <summary>
	/// Unlike its neighbours this method has no Monitor prefix, but it is the same null-checked
	/// relay.
	/// </summary>
	public void MyHealthGained(float _gainVal)
	{
		if(m_MyHealthGained != null)
			m_MyHealthGained(_gainVal);
	}
	
	public void MonitorMyHealthDepletion(float _depletionVal)
	{
		if(m_MyHealthDepleted != null)
			m_MyHealthDepleted(_depletionVal);
	}
	
	public void MonitorMyPassiveActivated(BaseCharacterPassive a_myPassive)
	{
		if(m_MyPassiveActivated != null)
			m_MyPassiveActivated(a_myPassive);
	}
	
	public void MonitorMyPassiveDeactivated(BaseCharacterPassive a_myPassive)
	{
		if(m_MyPassiveDeactivated != null)
			m_MyPassiveDeactivated(a_myPassive);
	}
	
	/// <summary>
	/// BoostStringID is read only when a subscriber exists, so a null boost throws only if
	/// m_BoostActivatedInFight is set.
	/// </summary>
	public void MonitorMyBoostActivated(BoostBase _boost)
	{
		if(m_BoostActivatedInFight != null)
			m_BoostActivatedInFight(_boost.BoostStringID);
	}
	
	/// <summary>
	/// Same rule as activation: the boost is dereferenced only when m_BoostDeactivatedInFight has a
	/// subscriber.
	/// </summary>
	public void MonitorMyBoostDeactivated(BoostBase _boost)
	{
		if(m_BoostDeactivatedInFight != null)
			m_BoostDeactivatedInFight(_boost.BoostStringID);
	}
	
	/// <summary>
	/// Forwards which special move hit its maximum damage during a reaction, as an enum value
	/// nested in CharacterController.
	/// </summary>
	public void MonitorMySpDamageMAXInReaction(CharacterController.eSpecialMoves _SpMove)
	{
		if(m_SpDamageMAXInReaction != null)
			m_SpDamageMAXInReaction(_SpMove);
	}
}
