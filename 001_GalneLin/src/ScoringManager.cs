/*
 * Counts combat events during a fight and turns them into rewards when the fight ends.
 * RegisterCallbacks subscribes private handlers to InGameEventManager delegates, and each handler
 * adds to a counter in m_EventScores keyed by eScoreEventID. At fight end, FightEndCalculations
 * and then FightWinCalculations or FightLoseCalculations fill separate Reward fields from those
 * counters and from CurrentFightMode's per-type bonuses. The challenge-bonus and total methods
 * then sum them into two totals, which differ only in which secondary objectives they include.
 * ResetAllScores zeroes all of it between fights.
 */
using UnityEngine;
using System.Collections.Generic;
using GalneLin;

#region EventScore ID
/// <summary>
/// Keys for the per-fight counters. The trailing numbers match the implicit ordinals, so reordering
/// members would make them wrong. Only the attack, RIP and boost members are filled by handlers
/// that RegisterCallbacks subscribes.
/// </summary>
public enum eScoreEventID 
{
	LIGHT_ATTACK_NOWEAPON, //0

	LIGHT_ATTACK_WEAPON, //1

	MEDIUM_COMBOATTACK_NOWEAPON, //2

	MEDIUM_COMBOATTACK_WEAPON, //3

	CLASS_COMBOATTACK_NOWEAPON, //4

	CLASS_COMBOATTACK_WEAPON,	//5

	SHORTCINEMATIC_ATTACK_NOWEAPON, //6

	SHORTCINEMATIC_ATTACK_WEAPON,	//7

	PROJECTILE_ATTACK_NOWEAPON,		//8

	PROJECTILE_ATTACK_WEAPON,			//9

	CINEMATICBITE_ATTACK_NOWEAPON,	//10

	CINEMATICBITE_ATTACK_WEAPON,		//11

	KNOCKDOWN_ATTACK_NOWEAPON,		//12

	KNOCKDOWN_ATTACK_WEAPON,			//13

	COMBODEFENSE_ESCAPE,				//14

	BLOCKING_SUCCESS,					//15

	SPECIAL_MOVE_NOWEAPON_1,			//16

	SPECIAL_MOVE_WEAPON_1,			//17

	SPECIAL_MOVE_NOWEAPON_2,			//18

	SPECIAL_MOVE_WEAPON_2,			//19

	SPECIAL_MOVE_NOWEAPON_3,		//20

	SPECIAL_MOVE_WEAPON_3,			//21

	RIP_NOWEAPON,					//22

	RIP_WEAPON,						//23

	SPECIAL_BOOST,					//24

	HEALTHREFILL_BOOST,				//25

	INVINCIBILITY_BOOST,			//26

	DOUBLEDAMAGE_BOOST,				//27

	REFLEXES_BOOST,					//28

	ORGANDONAR_BOOST				//29
}
#endregion


public class ScoringManager
{
#region Class Variables
	private InGameEventManager m_InGameEventMgr;
	private FightModeBase m_CurrentFightMode;
	private SecondaryObjectivesManager m_SecObjMgr;
	private InGameTextSystemController m_InGameTextController;
	/// <summary>
	/// Per-fight event counts. A key exists only after its first occurrence, so every reader checks
	/// ContainsKey and treats a missing key as zero.
	/// </summary>
	private Dictionary<eScoreEventID, int> m_EventScores;
	private int m_MaxConsecutiveComboCount;
	/// <summary>
	/// XP is always derived as (int)(silver * this) and truncated, so 30 silver gives 7.5, which
	/// becomes 7 XP.
	/// </summary>
	private float m_fXpMultiplier = 0.25f; // Since 4 silver = 1 xp

	private Reward m_WinReward;
	private Reward m_TimeBonus;
	private Reward m_BoostBonus;
	private Reward m_ComboBonus;
	private Reward m_RIPBonus;
	private Reward m_WpBonus;
	private Reward m_ArmBonus;
	private Reward m_LostBonus;

	/// <summary>
	/// Both totals are only valid after the component Rewards and the matching challenge bonus have
	/// been calculated; until then they hold the zero Rewards from ResetAllScores.
	/// </summary>
	private Reward m_TotalRewardWithFightEndChallengesOnly;
	private Reward m_TotalRewardWithAllChallengesIncluded;

	private Reward m_ChallengeBonusFightEndChallengesOnly;
	private Reward m_ChallengeBonusAllChallenges;

	/// <summary>
	/// Set by CalculateTimeBonus or FightLoseCalculations as TotalTime minus the remaining
	/// FightTimer, for example 90 - 30 = 60.
	/// </summary>
	private float m_fightTimeElapsed;
	/// <summary>
	/// Set to true only by FightWinCalculations. CalculateTimeBonus and both total methods read it
	/// to choose the win or loss formula.
	/// </summary>
	private bool m_isWin;
#endregion


#region Constructor & Destructor
	/// <summary>
	/// Constructor of the class ScoringManager
	/// </summary>
	public ScoringManager()
	{	
		m_EventScores = new Dictionary<eScoreEventID, int>();
		ResetAllScores();
	}

	~ScoringManager()
	{
		m_EventScores = null;
	}

	/// <summary>
	/// Must be assigned before RegisterCallbacks and before any fight-end calculation, because
	/// those dereference it to reach delegates, the controller, the zombie config and the fight
	/// timer.
	/// </summary>
	public InGameEventManager InGameEventMgr
	{
		get
		{
			return m_InGameEventMgr;
		}
		set
		{
			m_InGameEventMgr = value;
		}
	}

	/// <summary>
	/// Source of every per-type bonus, the win/lose rewards, TotalTime, FightType and FightWins
	/// used by the Calculate methods; it must be set before any of them run.
	/// </summary>
	public FightModeBase CurrentFightMode
	{
		get
		{
			return m_CurrentFightMode;
		}
		set
		{
			m_CurrentFightMode = value;
		}
	}

	/// <summary>
	/// May be left null. Both challenge-bonus methods then leave their bonus at zero instead of
	/// iterating objectives.
	/// </summary>
	public SecondaryObjectivesManager SecObjMgr
	{
		get
		{
			return m_SecObjMgr;
		}
		set
		{
			m_SecObjMgr = value;
		}
	}

	/// <summary>
	/// Read by CalculateConsecutiveComboBonus for P1MaxComboCounter, so it must be set before
	/// FightEndCalculations.
	/// </summary>
	public InGameTextSystemController InGameTextController
	{
		get
		{
			return m_InGameTextController;
		}
		set
		{
			m_InGameTextController = value;
		}
	}
#endregion

	#region Getters
	public float FightTimeElapsed
	{
		get{return m_fightTimeElapsed;} 
	}

	public Reward WinReward
	{
		get{return m_WinReward;}
	}

	public Reward TimeBonus
	{
		get{return m_TimeBonus;}
	}

	public Reward BoostBonus
	{
		get{return m_BoostBonus;}
	}

	public Reward ComboBonus
	{
		get{return m_ComboBonus;}
	}

	public Reward RIPBonus
	{
		get{return m_RIPBonus;}
	}

	public Reward WeaponBonus
	{
		get{return m_WpBonus;}
	}

	public Reward ArmorBonus
	{
		get{return m_ArmBonus;}
	}

	public Reward LostBonus
	{
		get{return m_LostBonus;}
	}

	public Reward TotalRewardWithFightEndChallengesOnly
	{
		get{return m_TotalRewardWithFightEndChallengesOnly;}
	}

	public Reward TotalRewardAllChallengesIncluded
	{
		get{return m_TotalRewardWithAllChallengesIncluded;}
	}

	public Reward ChallengeBonusWithFightEndChallengesOnly
	{
		get{return m_ChallengeBonusFightEndChallengesOnly;}
	}

	public Reward ChallengeBonusWithAllChallenges
	{
		get{return m_ChallengeBonusAllChallenges;}
	}

	public bool IsWin
	{
		get{return m_isWin;}
	}

	#endregion

	/// <summary>
	/// Function that register/unregister the callbacks regarding the score calculations
	/// </summary>
	public void RegisterCallbacks(bool a_Register)
	{
		// Passing false removes exactly the handlers added by true, and must be done on the same
		// InGameEventManager. Registering twice without unregistering attaches each handler twice,
		// so every event would be counted twice.
		if(a_Register)
		{	
			//No weapon
			m_InGameEventMgr.m_ExecuteBasicAttackNoWeapon += IncrementLightAttacksNoWeapon;
			m_InGameEventMgr.m_ExecuteMediumComboNoWeapon += IncrementMediumComboNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteClassComboNoWeapon += IncrementClassComboNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteShortCinematicComboNoWeapon += IncrementShortCinematicNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteProjectileComboNoWeapon += IncrementProjectileComboNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteCinematicBiteComboNoWeapon += IncrementCinematicBiteNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteKnockDownComboNoWeapon += IncrementKnockDownComboNoWeaponAttack;

			//Weapon
			m_InGameEventMgr.m_ExecuteBasicAttackWeapon += IncrementLightAttacksWeapon;
			m_InGameEventMgr.m_ExecuteMediumComboWeapon += IncrementMediumComboWeaponAttack;
			m_InGameEventMgr.m_ExecuteClassComboWeapon += IncrementClassComboWeaponAttack;
			m_InGameEventMgr.m_ExecuteShortCinematicComboWeapon += IncrementShortCinematicWeaponAttack;
			m_InGameEventMgr.m_ExecuteProjectileComboWeapon += IncrementProjectileComboWeaponAttack;
			m_InGameEventMgr.m_ExecuteCinematicBiteComboWeapon += IncrementCinematicBiteWeaponAttack;
			m_InGameEventMgr.m_ExecuteKnockDownComboWeapon += IncrementKnockDownComboWeaponAttack;

			//RIP-OFF Moves
			m_InGameEventMgr.m_ExecuteRipOffMove_NoWeapon += HasDoneRipOffNoWeapon;
			m_InGameEventMgr.m_ExecuteRipOffMove_Weapon += HasDoneRipOffWeapon;

			// Boosts arrive as a string ID; BoostUsedInFight maps the known strings to counters.
			m_InGameEventMgr.m_BoostActivatedInFight += BoostUsedInFight;

		}	
		else
		{
			// The removals mirror the additions one for one; keep both lists in step when adding a
			// handler.
			m_InGameEventMgr.m_ExecuteBasicAttackNoWeapon -= IncrementLightAttacksNoWeapon;
			m_InGameEventMgr.m_ExecuteMediumComboNoWeapon -= IncrementMediumComboNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteClassComboNoWeapon -= IncrementClassComboNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteShortCinematicComboNoWeapon -= IncrementShortCinematicNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteProjectileComboNoWeapon -= IncrementProjectileComboNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteCinematicBiteComboNoWeapon -= IncrementCinematicBiteNoWeaponAttack;
			m_InGameEventMgr.m_ExecuteKnockDownComboNoWeapon -= IncrementKnockDownComboNoWeaponAttack;
			

			m_InGameEventMgr.m_ExecuteBasicAttackWeapon -= IncrementLightAttacksWeapon;
			m_InGameEventMgr.m_ExecuteMediumComboWeapon -= IncrementMediumComboWeaponAttack;
			m_InGameEventMgr.m_ExecuteClassComboWeapon -= IncrementClassComboWeaponAttack;
			m_InGameEventMgr.m_ExecuteShortCinematicComboWeapon -= IncrementShortCinematicWeaponAttack;
			m_InGameEventMgr.m_ExecuteProjectileComboWeapon -= IncrementProjectileComboWeaponAttack;
			m_InGameEventMgr.m_ExecuteCinematicBiteComboWeapon -= IncrementCinematicBiteWeaponAttack;
			m_InGameEventMgr.m_ExecuteKnockDownComboWeapon -= IncrementKnockDownComboWeaponAttack;

			m_InGameEventMgr.m_ExecuteRipOffMove_NoWeapon -= HasDoneRipOffNoWeapon;
			m_InGameEventMgr.m_ExecuteRipOffMove_Weapon -= HasDoneRipOffWeapon;

			m_InGameEventMgr.m_BoostActivatedInFight -= BoostUsedInFight;
		}
	}

	/// <summary>
	/// Reset all fight-specific scores.
	/// </summary>
	public void ResetAllScores()
	{
		// Every Reward is replaced with a fresh zero instance rather than modified, so Reward
		// objects handed out earlier by the getters keep their old values.
		m_WinReward = new Reward(0,0,0,0);
		m_TimeBonus = new Reward(0,0,0,0);
		m_BoostBonus = new Reward(0,0,0,0);
		m_ComboBonus = new Reward(0,0,0,0);
		m_RIPBonus = new Reward(0,0,0,0);
		m_WpBonus = new Reward(0,0,0,0);
		m_ArmBonus = new Reward(0,0,0,0);
		m_LostBonus = new Reward(0,0,0,0);

		m_ChallengeBonusFightEndChallengesOnly = new Reward(0,0,0,0);
		m_ChallengeBonusAllChallenges = new Reward(0,0,0,0);

		m_TotalRewardWithFightEndChallengesOnly = new Reward(0,0,0,0);
		m_TotalRewardWithAllChallengesIncluded = new Reward(0,0,0,0);

		// A new dictionary drops all counters, so GetNormalBoostConsumedInFight and the count
		// getters read as empty until new events arrive.
		m_EventScores = new Dictionary<eScoreEventID, int>();
		m_MaxConsecutiveComboCount = 0;

		m_isWin = false;
	}

	#region Increment the Count of Combo Hits In fight
	/// <summary>
	/// Returns the count of light attacks (with and without weapon).
	/// </summary>
	public int GetLightAttacksCount
	{
		get
		{
			// Missing keys contribute nothing; for example, 4 unarmed and 2 armed light attacks
			// give 6.
			int l_iLightAtks = 0;

			if(m_EventScores.ContainsKey(eScoreEventID.LIGHT_ATTACK_NOWEAPON))
			{
				l_iLightAtks += m_EventScores[eScoreEventID.LIGHT_ATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.LIGHT_ATTACK_WEAPON))
			{
				l_iLightAtks += m_EventScores[eScoreEventID.LIGHT_ATTACK_WEAPON];
			}

			return l_iLightAtks;
		}
	}

	/// <summary>
	/// Returns the count of medium attack (with and without weapon).
	/// </summary>
	public int GetMediumAttackCount
	{
		get
		{
			// Sums the unarmed and armed medium combo counters; if neither has been recorded the
			// result is 0.
			int l_iMediumAtks = 0;

			if(m_EventScores.ContainsKey(eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON))
			{
				l_iMediumAtks += m_EventScores[eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.MEDIUM_COMBOATTACK_WEAPON))
			{
				l_iMediumAtks += m_EventScores[eScoreEventID.MEDIUM_COMBOATTACK_WEAPON];
			}

			return l_iMediumAtks;
		}
	}

	/// <summary>
	/// Returns the count of Heavy Combo attacks. 
	/// </summary>
	public int GetHeavyComboAttackCount
	{
		get
		{
			// Heavy combos are four families (short cinematic, projectile, cinematic bite,
			// knockdown), each counted in both weapon variants and added together; for example, 1
			// + 2 + 0 + 3 gives 6.
			int l_iShortCinematicAtks = 0;
			int l_iProjectileAtks = 0;
			int l_iCinematicBiteAtks = 0;
			int l_iKnockDownAtks = 0;

			if(m_EventScores.ContainsKey(eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON))
			{
				l_iShortCinematicAtks += m_EventScores[eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON))
			{
				l_iShortCinematicAtks += m_EventScores[eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.PROJECTILE_ATTACK_NOWEAPON))
			{
				l_iProjectileAtks += m_EventScores[eScoreEventID.PROJECTILE_ATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.PROJECTILE_ATTACK_WEAPON))
			{
				l_iProjectileAtks += m_EventScores[eScoreEventID.PROJECTILE_ATTACK_WEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON))
			{
				l_iCinematicBiteAtks += m_EventScores[eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.CINEMATICBITE_ATTACK_WEAPON))
			{
				l_iCinematicBiteAtks += m_EventScores[eScoreEventID.CINEMATICBITE_ATTACK_WEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON))
			{
				l_iKnockDownAtks += m_EventScores[eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.KNOCKDOWN_ATTACK_WEAPON))
			{
				l_iKnockDownAtks += m_EventScores[eScoreEventID.KNOCKDOWN_ATTACK_WEAPON];
			}

			return (l_iShortCinematicAtks + l_iProjectileAtks + l_iCinematicBiteAtks + l_iKnockDownAtks);
		}
	}

	/// <summary>
	/// Returns the count of class/secret combo attacks. 
	/// </summary>
	public int GetClassSecretComboCount
	{
		get
		{
			// Class combos in both weapon variants are summed; light and medium attacks are not
			// included.
			int l_iClassComboAtks = 0;

			if(m_EventScores.ContainsKey(eScoreEventID.CLASS_COMBOATTACK_NOWEAPON))
			{
				l_iClassComboAtks += m_EventScores[eScoreEventID.CLASS_COMBOATTACK_NOWEAPON];
			}
			if(m_EventScores.ContainsKey(eScoreEventID.CLASS_COMBOATTACK_WEAPON))
			{
				l_iClassComboAtks += m_EventScores[eScoreEventID.CLASS_COMBOATTACK_WEAPON];
			}

			return (l_iClassComboAtks);
		}
	}
	#endregion

	#region Calculate the Rewards at the end of the fight

	/// <summary>
	/// Calculates the the Combo Bonus in the acquired reward variable. Bonus per light attack, medium attack, the two heavy combos and the class combo.
	/// </summary>
	void CalculateComboBonus()
	{
		//Calculating the total points/reward from the combo
		m_ComboBonus = new Reward(0,0,0,0);

		// Each present counter is multiplied by the mode's per-type bonus, which goes in the first
		// Reward constructor argument, the same for armed and unarmed. Light attacks add nothing
		// here.
		if(m_EventScores.ContainsKey(eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.MediumComboBonus,0,0,0) * m_EventScores[eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.MEDIUM_COMBOATTACK_WEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.MediumComboBonus,0,0,0) * m_EventScores[eScoreEventID.MEDIUM_COMBOATTACK_WEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.CLASS_COMBOATTACK_NOWEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.ClassComboBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.CLASS_COMBOATTACK_NOWEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.CLASS_COMBOATTACK_WEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.ClassComboBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.CLASS_COMBOATTACK_WEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.ShortCinematicBonus ,0 , 0, 0) * m_EventScores[eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.ShortCinematicBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.PROJECTILE_ATTACK_NOWEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.ProjectileBonus,0 , 0, 0) * m_EventScores[eScoreEventID.PROJECTILE_ATTACK_NOWEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.PROJECTILE_ATTACK_WEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.ProjectileBonus,0 , 0, 0) * m_EventScores[eScoreEventID.PROJECTILE_ATTACK_WEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.CinematicBiteBonus,0 , 0, 0) * m_EventScores[eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.CINEMATICBITE_ATTACK_WEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.CinematicBiteBonus,0 , 0, 0) * m_EventScores[eScoreEventID.CINEMATICBITE_ATTACK_WEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.KnockDownBonus, 0, 0, 0) * m_EventScores[eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.KNOCKDOWN_ATTACK_WEAPON))
		{
			m_ComboBonus += new Reward(m_CurrentFightMode.KnockDownBonus, 0, 0, 0) * m_EventScores[eScoreEventID.KNOCKDOWN_ATTACK_WEAPON];
		}

		//Calculating the Multiplier
		m_ComboBonus = m_ComboBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
		// Example: 3 medium combos at bonus 10 plus 1 class combo at 50 give 80. With a multiplier
		// of 1 that is 80 silver, and 80 * 0.25 gives 20 XP.
		m_ComboBonus.XpReward = (int)((int)m_ComboBonus.CurrencyReward.SilverCoins * m_fXpMultiplier);
	}

	/// <summary>
	/// Calculates the consecutive combo bonus in the acquired reward variable based on the maximum number of consecutive combos.
	/// </summary>
	void CalculateConsecutiveComboBonus()
	{
		//Calculating the total points/reward from the combo
		m_ComboBonus = new Reward(0,0,0,0);
		// Only the player's longest combo streak counts here, priced at ClassComboBonus per hit.
		// This overwrites m_ComboBonus, so whichever combo method runs last sets ComboBonus, and
		// FightEndCalculations calls this one.
		m_ComboBonus += new Reward(m_CurrentFightMode.ClassComboBonus,0 ,0 ,0) * m_InGameTextController.P1MaxComboCounter;
		// XP is taken from the silver before the multiplier on the next step, unlike
		// CalculateComboBonus, which takes it afterwards.
		m_ComboBonus.XpReward = (int)((int)m_ComboBonus.CurrencyReward.SilverCoins * m_fXpMultiplier);

		//Calculating the Multiplier
		m_ComboBonus = m_ComboBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
	}

	/// <summary>
	/// Calculates the total boost Bonus in the acquired reward variable.
	/// </summary>
	void CalculateBoostBonus()
	{
		//Calculating the total points/reward from the boosts
		m_BoostBonus = new Reward(0,0,0,0);

		if(m_EventScores.ContainsKey(eScoreEventID.SPECIAL_BOOST))
		{
			// Every boost type is worth the same BoostBonus per use; for example, 2 health refills
			// and 1 special boost at 20 give 60 silver.
			m_BoostBonus += new Reward(m_CurrentFightMode.BoostBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.SPECIAL_BOOST];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.HEALTHREFILL_BOOST))
		{
			m_BoostBonus += new Reward(m_CurrentFightMode.BoostBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.HEALTHREFILL_BOOST];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.INVINCIBILITY_BOOST))
		{
			m_BoostBonus += new Reward(m_CurrentFightMode.BoostBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.INVINCIBILITY_BOOST];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.DOUBLEDAMAGE_BOOST))
		{
			m_BoostBonus += new Reward(m_CurrentFightMode.BoostBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.DOUBLEDAMAGE_BOOST];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.REFLEXES_BOOST))
		{
			m_BoostBonus += new Reward(m_CurrentFightMode.BoostBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.REFLEXES_BOOST];
		}

		if(m_EventScores.ContainsKey(eScoreEventID.ORGANDONAR_BOOST))
		{
			m_BoostBonus += new Reward(m_CurrentFightMode.BoostBonus,0 ,0 ,0) * m_EventScores[eScoreEventID.ORGANDONAR_BOOST];
		}

		// No reward multiplier is applied to boosts, unlike the other components, so 60 silver
		// yields (int)(60 * 0.25) = 15 XP.
		m_BoostBonus.XpReward = (int)((int)m_BoostBonus.CurrencyReward.SilverCoins * m_fXpMultiplier);
	}

	/// <summary>
	/// Calculates the armor bonus in the acquired reward variable.
	/// </summary>
	void CalculateArmorBonus()
	{
		// A flat bonus if the player's zombie config has armour equipped at fight end, however
		// much it was used; the config is reached through InGameEventMgr.MyController.
		if (m_InGameEventMgr.MyController.MyZombieConfig.MyArmor != null)
		{
			m_ArmBonus = new Reward(m_CurrentFightMode.ArmorBonus,0,0,0);
		}
		else
		{
			m_ArmBonus = new Reward(0,0,0,0);
		}

		m_ArmBonus = m_ArmBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
	}

	/// <summary>
	/// Calculates the weapon bonus in the acquired reward variable.
	/// </summary>
	void CalculateWeaponBonus()
	{
		// Same rule as the armour bonus, applied to the equipped weapon.
		if (m_InGameEventMgr.MyController.MyZombieConfig.MyWeapon != null)
		{
			m_WpBonus = new Reward(m_CurrentFightMode.WeaponBonus,0,0,0);
		}
		else
		{
			m_WpBonus = new Reward(0,0,0,0);
		}

		m_WpBonus = m_WpBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
	}

	/// <summary>
	/// Calculates the RIP bonus in the acquired reward variable.
	/// </summary>
	void CalculateRIPBonus()
	{
		// One flat RipBonus if at least one rip-off happened, however many. The armed check comes
		// first, but both branches add the same amount.
		if(m_EventScores.ContainsKey(eScoreEventID.RIP_WEAPON))
		{
			// This adds to the current m_RIPBonus rather than assigning a fresh value, so its
			// starting value is whatever ResetAllScores or a previous call left there.
			m_RIPBonus +=  new Reward(m_CurrentFightMode.RipBonus,0,0,0);
		}
		else if(m_EventScores.ContainsKey(eScoreEventID.RIP_NOWEAPON))
		{
			m_RIPBonus +=  new Reward(m_CurrentFightMode.RipBonus,0,0,0);
		}
		else
		{
			m_RIPBonus = new Reward(0,0,0,0);
		}

		m_RIPBonus = m_RIPBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
	}

	/// <summary>
	/// Calculates the time bonus in the acquired reward variable.
	/// </summary>
	void CalculateTimeBonus()
	{

		// FightTimer is read as time remaining. For example, TotalTime 90 with FightTimer 30
		// records 60 elapsed.
		m_fightTimeElapsed = m_CurrentFightMode.TotalTime - m_InGameEventMgr.MyController.LvlController.CurrentInGameFightMode.FightTimer;

		if(m_CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
		{
			m_TimeBonus = new Reward(0,0,0,0);
		}
		else
		{
			// The bonus scales with remaining time, so the 30 left in the example above gives
			// TimeBonus * 30. Tutorial fights get nothing.
			m_TimeBonus = new Reward(m_CurrentFightMode.TimeBonus,0,0,0) * m_InGameEventMgr.MyController.LvlController.CurrentInGameFightMode.FightTimer;
		}

		// FightWinCalculations sets m_isWin before calling this, so the multiplier applies there;
		// any other caller would see the value from the previous call or reset.
		if (m_isWin)
		{
			m_TimeBonus = m_TimeBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
		}
	}

	/// <summary>
	/// Calculates the win reward in the acquired reward variable.
	/// </summary>
	void CalculateWinReward()
	{
		// Starts from a copy built from the mode's RewardOnWin, then scales it by the same
		// win-count multiplier as the other components.
		m_WinReward = new Reward(m_CurrentFightMode.RewardOnWin);

		m_WinReward = m_WinReward * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
	}

	/// <summary>
	/// Calculates the lost reward in the acquired reward variable.
	/// </summary>
	void CalculateLostReward()
	{
		m_LostBonus = new Reward(m_CurrentFightMode.RewardOnLose);

		m_LostBonus = m_LostBonus * GalneLin.GameManager.Instance.GetRewardMultiplier(m_CurrentFightMode.FightWins, true);
		// XP is overwritten from RewardOnLose's unmultiplied silver, so the multiplier does not
		// affect lost-fight XP.
		m_LostBonus.XpReward = (int)((int)m_CurrentFightMode.RewardOnLose.CurrencyReward.SilverCoins * m_fXpMultiplier);

		// For a mode already marked finished, WinReward is replaced by one that carries only
		// RewardOnWin's StarReward in the fourth argument. The loss totals do not add WinReward,
		// so this value is visible only through the WinReward getter.
		if(m_CurrentFightMode.IsFinished)
		{
			m_WinReward = new Reward(0,0,0,m_CurrentFightMode.RewardOnWin.StarReward);
		}
	}

	/// <summary>
	/// Calculates the total reward considering only the reward of secondary objective which are Fight End Objectives.
	/// </summary>
	public void CalculateTotalRewardWithFightEndChallengesOnly()
	{
		// The win total adds WinReward, TimeBonus and RIPBonus. The loss total below uses
		// LostBonus instead and has no time or RIP component.
		if (m_isWin)
		{
			m_TotalRewardWithFightEndChallengesOnly = m_WinReward
						+ m_TimeBonus
						+ m_BoostBonus
						+ m_ComboBonus
						+ m_RIPBonus
						+ m_WpBonus
						+ m_ArmBonus
						+ m_ChallengeBonusFightEndChallengesOnly;
		}
		else
		{
			m_TotalRewardWithFightEndChallengesOnly = m_LostBonus
						+ m_BoostBonus
						+ m_ComboBonus
						+ m_WpBonus
						+ m_ArmBonus 
						+ m_ChallengeBonusFightEndChallengesOnly;
		}
	}

	/// <summary>
	/// Calculates the total reward considering all challenges including the ones from notifications.
	/// </summary>
	public void CalculateTotalRewardAllChallengesIncluded()
	{
		// Same structure as the fight-end-only total; only the challenge component differs.
		if (m_isWin)
		{
			m_TotalRewardWithAllChallengesIncluded = m_WinReward
						+ m_TimeBonus
						+ m_BoostBonus
						+ m_ComboBonus
						+ m_RIPBonus
						+ m_WpBonus
						+ m_ArmBonus
						+ m_ChallengeBonusAllChallenges;
		}
		else
		{
			m_TotalRewardWithAllChallengesIncluded = m_LostBonus
						+ m_BoostBonus
						+ m_ComboBonus
						+ m_WpBonus
						+ m_ArmBonus
						+ m_ChallengeBonusAllChallenges;
		}
	}

	/// <summary>
	/// Calculates the challenges reward.
	/// </summary>
	public void CalculateChallengeBonusOnlyFightEndChallenges()
	{
		// Reset first so that repeated calls do not accumulate. The literal string "NULL" in
		// ObjectiveKeys marks a fight with no objectives.
		m_ChallengeBonusFightEndChallengesOnly = new Reward(0,0,0,0);

		if (m_CurrentFightMode.ObjectiveKeys != "NULL" && SecObjMgr != null)
		{
			foreach (KeyValuePair<string, SecondaryObjective> kvp in SecObjMgr.CollectionCurrentFightSecObj)
			{
				// Objectives already paid out before result calculation are skipped here, so this
				// total does not count them twice.
				if(!kvp.Value.IsRewardAddedBeforeResultCalculation)
				{
					m_ChallengeBonusFightEndChallengesOnly += kvp.Value.SecObjRewardEarned;
				}
			}
		}
	}

	/// <summary>
	/// Calculates the challenges reward.
	/// </summary>
	public void CalculateChallengeBonusAllChallenges()
	{
		// Unlike the fight-end-only version, every objective's earned reward is included, whether
		// or not it was already paid out.
		m_ChallengeBonusAllChallenges = new Reward(0,0,0,0);

		if (m_CurrentFightMode.ObjectiveKeys != "NULL" && SecObjMgr != null)
		{
			foreach (KeyValuePair<string, SecondaryObjective> kvp in SecObjMgr.CollectionCurrentFightSecObj)
			{
				m_ChallengeBonusAllChallenges += kvp.Value.SecObjRewardEarned;
			}	
		}
	}
		
	/// <summary>
	/// Calculates the rewards common to the win and the lost case
	/// </summary>
	public void FightEndCalculations()
	{
		// Combo, boost, weapon and armour apply to both outcomes. Run this, then the win or lose
		// calculations, then the challenge bonuses, and only then the totals.
		CalculateConsecutiveComboBonus();
		CalculateBoostBonus();
		CalculateWeaponBonus();
		CalculateArmorBonus();
	}

	/// <summary>
	/// Calculates all the rewards necessary for the win case
	/// </summary>
	public void FightWinCalculations()
	{
		// The flag must be set before CalculateTimeBonus, which reads it to decide whether to
		// apply the multiplier.
		m_isWin = true;
		CalculateWinReward();
		CalculateTimeBonus();
		CalculateRIPBonus();
	}

	/// <summary>
	/// Calculates all the rewards necessary for the lost case
	/// </summary>
	public void FightLoseCalculations()
	{
		// The elapsed time is recorded here directly, because the loss path never calls
		// CalculateTimeBonus.
		m_fightTimeElapsed = m_CurrentFightMode.TotalTime - m_InGameEventMgr.MyController.LvlController.CurrentInGameFightMode.FightTimer;
		m_isWin = false;
		CalculateLostReward();
	}

	#endregion

	#region Increment Functions for in fight Attacks

//Increment functions for the different kind of attacks. Stores them in the Dictionaries

	#region Functions for Combo Moves

	void IncrementLightAttacksNoWeapon()
	{
		// The first occurrence creates the key with 1, and later ones add 1; the other counting
		// handlers in this region follow the same pattern for their own key.
		if(m_EventScores.ContainsKey(eScoreEventID.LIGHT_ATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.LIGHT_ATTACK_NOWEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.LIGHT_ATTACK_NOWEAPON,1);
		}
	}

	void IncrementLightAttacksWeapon()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.LIGHT_ATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.LIGHT_ATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.LIGHT_ATTACK_WEAPON,1);
		}
	}

	void IncrementMediumComboNoWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.MEDIUM_COMBOATTACK_NOWEAPON,1);
		}
	}

	void IncrementMediumComboWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.MEDIUM_COMBOATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.MEDIUM_COMBOATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.MEDIUM_COMBOATTACK_WEAPON,1);
		}
	}

	void IncrementClassComboNoWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.CLASS_COMBOATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.CLASS_COMBOATTACK_NOWEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.CLASS_COMBOATTACK_NOWEAPON,1);
		}
	}

	void IncrementClassComboWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.CLASS_COMBOATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.CLASS_COMBOATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.CLASS_COMBOATTACK_WEAPON,1);
		}
	}

	void IncrementShortCinematicNoWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.SHORTCINEMATIC_ATTACK_NOWEAPON,1);
		}
	}
	
	void IncrementShortCinematicWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.SHORTCINEMATIC_ATTACK_WEAPON,1);
		}
	}

	void IncrementCinematicBiteNoWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON] += 1;    
		}
		else
		{
			m_EventScores.Add(eScoreEventID.CINEMATICBITE_ATTACK_NOWEAPON,1);
		}
	}

	void IncrementCinematicBiteWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.CINEMATICBITE_ATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.CINEMATICBITE_ATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.CINEMATICBITE_ATTACK_WEAPON,1);
		}
	}

	void IncrementProjectileComboNoWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.PROJECTILE_ATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.PROJECTILE_ATTACK_NOWEAPON] += 1;    
		}
		else
		{
			m_EventScores.Add(eScoreEventID.PROJECTILE_ATTACK_NOWEAPON,1);
		}
	}

	void IncrementProjectileComboWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.PROJECTILE_ATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.PROJECTILE_ATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.PROJECTILE_ATTACK_WEAPON,1);
		}
	}
	
	void IncrementKnockDownComboNoWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON))
		{
			m_EventScores[eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.KNOCKDOWN_ATTACK_NOWEAPON,1);
		}
	}

	void IncrementKnockDownComboWeaponAttack()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.KNOCKDOWN_ATTACK_WEAPON))
		{
			m_EventScores[eScoreEventID.KNOCKDOWN_ATTACK_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.KNOCKDOWN_ATTACK_WEAPON,1);
		}
	}
	
	//Moves that execute out of playerinput loop
	void IncrementSuccessfulBlocks()
	{
		// This indexes the key directly without creating it first.
		m_EventScores[eScoreEventID.BLOCKING_SUCCESS] += 1;
	}
	#endregion

	#region Functions for Special Moves
	void IncrementSpecialMove1NoWeapon()
	{
		m_EventScores[eScoreEventID.SPECIAL_MOVE_NOWEAPON_1] += 1;
	}

	void IncrementSpecialMove2NoWeapon()
	{
		m_EventScores[eScoreEventID.SPECIAL_MOVE_NOWEAPON_2] += 1;
	}

	void IncrementSpecialMove3NoWeapon()
	{
		m_EventScores[eScoreEventID.SPECIAL_MOVE_NOWEAPON_3] += 1;
	}

	void IncrementSpecialMove1Weapon()
	{
		m_EventScores[eScoreEventID.SPECIAL_MOVE_WEAPON_1] += 1;
	}

	void IncrementSpecialMove2Weapon()
	{
		m_EventScores[eScoreEventID.SPECIAL_MOVE_WEAPON_2] += 1;
	}

	void IncrementSpecialMove3Weapon()
	{
		m_EventScores[eScoreEventID.SPECIAL_MOVE_WEAPON_3] += 1;
	}

	void HasDoneRipOffNoWeapon()
	{
		// The counts are kept, but CalculateRIPBonus only tests whether the key exists.
		if(m_EventScores.ContainsKey(eScoreEventID.RIP_NOWEAPON))
		{
			m_EventScores[eScoreEventID.RIP_NOWEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.RIP_NOWEAPON,1);
		}
	}

	void HasDoneRipOffWeapon()
	{
		if(m_EventScores.ContainsKey(eScoreEventID.RIP_WEAPON))
		{
			m_EventScores[eScoreEventID.RIP_WEAPON] += 1;
		}
		else
		{
			m_EventScores.Add(eScoreEventID.RIP_WEAPON,1);
		}
	}

	void BoostUsedInFight(string a_strBoostID)
	{
		// The strings must match the IDs the event manager sends; an unrecognised ID matches no
		// case and is ignored.
		switch(a_strBoostID)
		{
		case "SPECIAL_BOOST" :
			if(m_EventScores.ContainsKey(eScoreEventID.SPECIAL_BOOST))
			{
				m_EventScores[eScoreEventID.SPECIAL_BOOST] += 1;
			}
			else
			{
				m_EventScores.Add(eScoreEventID.SPECIAL_BOOST,1);
			}
			break;

		case "HEALTH_REFILL" :
			if(m_EventScores.ContainsKey(eScoreEventID.HEALTHREFILL_BOOST))
			{
				m_EventScores[eScoreEventID.HEALTHREFILL_BOOST] += 1;
			}
			else
			{
				m_EventScores.Add(eScoreEventID.HEALTHREFILL_BOOST,1);
			}
			break;

		case "INVINCIBILITY" :
			if(m_EventScores.ContainsKey(eScoreEventID.INVINCIBILITY_BOOST))
			{
				m_EventScores[eScoreEventID.INVINCIBILITY_BOOST] += 1;
			}
			else
			{
				m_EventScores.Add(eScoreEventID.INVINCIBILITY_BOOST,1);
			}
			break;

		case "DOUBLE_DAMAGE" :
			if(m_EventScores.ContainsKey(eScoreEventID.DOUBLEDAMAGE_BOOST))
			{
				m_EventScores[eScoreEventID.DOUBLEDAMAGE_BOOST] += 1;
			}
			else
			{
				m_EventScores.Add(eScoreEventID.DOUBLEDAMAGE_BOOST,1);
			}
			break;

		case "REFLEXES" :
			if(m_EventScores.ContainsKey(eScoreEventID.REFLEXES_BOOST))
			{
				m_EventScores[eScoreEventID.REFLEXES_BOOST] += 1;
			}
			else
			{
				m_EventScores.Add(eScoreEventID.REFLEXES_BOOST,1);
			}
			break;

		case "ORGAN_DONAR" :
			if(m_EventScores.ContainsKey(eScoreEventID.ORGANDONAR_BOOST))
			{
				m_EventScores[eScoreEventID.ORGANDONAR_BOOST] += 1;
			}
			else
			{
				m_EventScores.Add(eScoreEventID.ORGANDONAR_BOOST,1);
			}
			break;             
		}
	}

	public string GetNormalBoostConsumedInFight()
	{
		string l_Normalboost = "NULL";

		// Reports a single normal boost, checked in a fixed priority order: double damage, health
		// refill, invincibility, organ donor, reflexes. If two were used, only the first in that
		// order is returned. The "NULL" string means none.
		if(m_EventScores.ContainsKey(eScoreEventID.DOUBLEDAMAGE_BOOST) && m_EventScores[eScoreEventID.DOUBLEDAMAGE_BOOST] >=1)
		{
			l_Normalboost = "DOUBLE_DAMAGE";
		}
		else if(m_EventScores.ContainsKey(eScoreEventID.HEALTHREFILL_BOOST) && m_EventScores[eScoreEventID.HEALTHREFILL_BOOST] >=1)
		{
			l_Normalboost = "HEALTH_REFILL";
		}
		else if(m_EventScores.ContainsKey(eScoreEventID.INVINCIBILITY_BOOST) && m_EventScores[eScoreEventID.INVINCIBILITY_BOOST] >=1)
		{
			l_Normalboost = "INVINCIBILITY";
		}
		else if(m_EventScores.ContainsKey(eScoreEventID.ORGANDONAR_BOOST) && m_EventScores[eScoreEventID.ORGANDONAR_BOOST] >= 1)
		{
			l_Normalboost = "ORGAN_DONAR";
		}
		else if(m_EventScores.ContainsKey(eScoreEventID.REFLEXES_BOOST) && m_EventScores[eScoreEventID.REFLEXES_BOOST] >=1)
		{
			l_Normalboost = "REFLEXES";
		}


		return l_Normalboost;
	}

	public string GetSpecialBoostConsumedInFight()
	{
		// Kept separate from the normal boosts because SPECIAL_BOOST is not among the checks in
		// GetNormalBoostConsumedInFight; returns "NULL" if no special boost was counted.
		if(m_EventScores.ContainsKey(eScoreEventID.SPECIAL_BOOST) && m_EventScores[eScoreEventID.SPECIAL_BOOST] >= 1)
		{
			return "SPECIAL_BOOST";
		}

		return "NULL";

	}
	#endregion

	#endregion

}
