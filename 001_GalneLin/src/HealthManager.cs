using UnityEngine;
using Custom.UFE;
using GalneLin;

/// <summary>
/// A fighter's health, on the fighter's object beside its CharacterController. The fighting engine
/// reports each landed hit through ApplyHit; the damage comes from the attacker's zombie and weapon
/// and the victim's armour. Health at zero ends the fight through the in-game fight mode; so does
/// the end of the fight timer, which the healthier fighter wins.
/// </summary>
public class HealthManager : MonoBehaviour
{
	#region INSPECTOR_VARS
	/// <summary>
	/// Share of the damage a blocked hit still does.
	/// </summary>
	[SerializeField]
	private float m_blockedDamageFactor = 0.2f;
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private CharacterController m_controller;
	private IngameHUD m_myHUD;

	private float m_maxHealth;
	private float m_currentHealth;
	private bool m_isAlive = true;
	private bool m_shouldCalculate = true;

	/// <summary>
	/// Multiplies the damage this fighter takes while a boost is on (2 for the opponent's double
	/// damage, below 1 for invincibility).
	/// </summary>
	private float m_boostDamageMultiplier = 1.0f;
	#endregion MY_VARS

	#region DATA_ACCESSORS
	public float CurrentHealth
	{
		get
		{
			InitialiseHealth();
			return m_currentHealth;
		}
	}

	public float MaxHealth
	{
		get
		{
			InitialiseHealth();
			return m_maxHealth;
		}
	}

	/// <summary>
	/// Health as a fraction of the maximum, 0..1.
	/// </summary>
	public float PercentHealth
	{
		get { return MaxHealth > 0.0f ? Mathf.Clamp01(CurrentHealth / MaxHealth) : 0.0f; }
	}

	/// <summary>
	/// False once the fighter is knocked out or has lost on time; the fight's result reads it.
	/// </summary>
	public bool IsAlive
	{
		get { return m_isAlive; }
	}

	/// <summary>
	/// False freezes the health: hits then do no damage (the tutorial turns it off).
	/// </summary>
	public bool ShouldCalculate
	{
		get { return m_shouldCalculate; }
		set { m_shouldCalculate = value; }
	}

	private CharacterController MyController
	{
		get
		{
			InitialiseHealth();
			return m_controller;
		}
	}

	private InGameEventManager MyEvtMgr
	{
		get { return MyController.MyControlScript.InGameEvtMgr; }
	}
	#endregion DATA_ACCESSORS

	#region PUBLIC_METHODS
	public void SetMyHUD(IngameHUD a_hud)
	{
		m_myHUD = a_hud;
	}

	/// <summary>
	/// Turns the damage multiplier for this fighter on (with its value) or back to 1.
	/// </summary>
	public void SetBoostDamageOn(bool a_isOn, float a_multiplier)
	{
		m_boostDamageMultiplier = a_isOn ? a_multiplier : 1.0f;
	}

	/// <summary>
	/// A hit of the attacker landed on this fighter. a_damage is the move's damage as a percentage
	/// of the attacker's damage (zombie plus weapon); armour lowers it, blocking cuts it to a share.
	/// </summary>
	public void ApplyHit(CharacterController a_attacker, eAnimationMovesState a_attackState, float a_damage, bool a_blocked, Transform a_victim)
	{
		if (!m_isAlive)
		{
			return;
		}

		a_attacker.GaugeMgr.OnHitDealt(a_attackState, a_blocked);
		MyController.GaugeMgr.OnHitTaken(a_attackState, a_blocked);

		if (!m_shouldCalculate)
		{
			return;
		}

		float damage = GetDamage(a_attacker, a_damage, a_blocked);
		m_currentHealth = Mathf.Max(m_currentHealth - damage, 0.0f);

		MyEvtMgr.MonitorMyDamageOnHit(damage, a_victim, a_blocked, a_attackState);
		MyEvtMgr.MonitorMyHealthDepletion(damage);
		UpdateHUD();

		if (MyController.MyPlayerType == Player.Player1)
		{
			MyController.LvlController.OnPlayerHit(PercentHealth);
		}

		MyEvtMgr.MonitorMyHealthAtSpecificValue(m_currentHealth);
		if (m_currentHealth <= 0.0f)
		{
			m_isAlive = false;
			a_attacker.MyControlScript.InGameEvtMgr.MonitorForFinishingMove(a_attackState);
			OnHealthZero();
		}
	}

	/// <summary>
	/// Gives back health, up to the maximum.
	/// </summary>
	public void GainHealth(float a_amount)
	{
		if (!m_isAlive || !m_shouldCalculate)
		{
			return;
		}
		float gained = Mathf.Min(a_amount, MaxHealth - CurrentHealth);
		m_currentHealth += gained;
		MyEvtMgr.MyHealthGained(gained);
		UpdateHUD();
	}

	/// <summary>
	/// Called on both fighters when the fight timer runs out. The fighter with the larger share of
	/// health wins (a tie goes to player 1); the loser is no longer alive, and player 1's manager
	/// moves the fight to its win or lose state.
	/// </summary>
	public void GameTimerEnded()
	{
		CharacterController opponent = MyController.LvlController.GetOpponenetsController(MyController);
		float myShare = PercentHealth;
		float oppShare = opponent.HealthMgr.PercentHealth;
		bool isWin = (MyController.MyPlayerType == Player.Player1) ? myShare >= oppShare : myShare > oppShare;

		MyController.IsTimerWin = isWin;
		if (!isWin)
		{
			m_isAlive = false;
			MyEvtMgr.MonitorMyLoseOnTimerEnd();
		}

		if (MyController.MyPlayerType == Player.Player1)
		{
			if (isWin)
			{
				MyController.LvlController.CurrentInGameFightMode.SetStatePlayer1Win();
			}
			else
			{
				MyController.LvlController.CurrentInGameFightMode.SetStatePlayer1Lose();
			}
		}
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	/// <summary>
	/// The controller is added to the fighter after this component, so it is looked up on first
	/// use; the health then starts full at the zombie's Health.
	/// </summary>
	private void InitialiseHealth()
	{
		if (null == m_controller)
		{
			m_controller = GetComponent<CharacterController>();
			m_maxHealth = m_controller.MyZombieConfig.MyZombie.Health;
			m_currentHealth = m_maxHealth;
		}
	}

	private float GetDamage(CharacterController a_attacker, float a_damage, bool a_blocked)
	{
		AbstractZombieConfig attackerConfig = a_attacker.MyZombieConfig;
		float attackPower = attackerConfig.MyZombie.Damage;
		if (null != attackerConfig.MyWeapon)
		{
			attackPower += attackerConfig.MyWeapon.TotalValue;
		}

		float armour = 0.0f;
		if (null != MyController.MyZombieConfig.MyArmor)
		{
			armour = MyController.MyZombieConfig.MyArmor.TotalValue;
		}

		// Example: 20% of attack 50 against armour 25 gives 10 * 100 / 125 = 8.
		float damage = a_damage / 100.0f * attackPower * 100.0f / (100.0f + armour);
		damage *= m_boostDamageMultiplier;
		if (a_blocked)
		{
			damage *= m_blockedDamageFactor;
		}
		return damage;
	}

	private void UpdateHUD()
	{
		if (null != m_myHUD)
		{
			m_myHUD.setCurrentHealth(m_currentHealth, true);
		}
	}

	/// <summary>
	/// Player 2 knocked out goes to the mode's finishing sequence; player 1 knocked out loses,
	/// through the special-move lose when player 2's special did it.
	/// </summary>
	private void OnHealthZero()
	{
		InGameFightModeBase fightMode = MyController.LvlController.CurrentInGameFightMode;
		if (MyController.MyPlayerType == Player.Player2)
		{
			fightMode.Player2HealthZero_FightMode();
		}
		else if (fightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE1 ||
		         fightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE2 ||
		         fightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE3)
		{
			fightMode.Player1SpecialLose();
		}
		else
		{
			fightMode.SetStatePlayer1Lose();
		}
	}
	#endregion PRIVATE_METHODS
}
