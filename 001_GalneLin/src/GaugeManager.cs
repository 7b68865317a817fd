using UnityEngine;
using Custom.UFE;

/// <summary>
/// A fighter's special-move gauge, on the fighter's object beside its CharacterController. The
/// gauge is three segments filled in order, one per special move; hits dealt and taken fill it,
/// and special move n spends n segments. Every change is sent to the HUD (SendSP) and to the
/// fighter's event manager.
/// </summary>
public class GaugeManager : MonoBehaviour
{
	#region INSPECTOR_VARS
	/// <summary>
	/// Gauge gained per hit, in segments.
	/// </summary>
	[SerializeField]
	private float m_fillOnHitDealt = 0.1f;

	[SerializeField]
	private float m_fillOnHitTaken = 0.05f;

	/// <summary>
	/// Share of the gain when the hit was blocked.
	/// </summary>
	[SerializeField]
	private float m_blockedFillFactor = 0.5f;
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private const int m_segmentCount = 3;

	private CharacterController m_controller;
	private InGameEventManager m_registeredEvtMgr;
	private float m_currentSP = 0.0f;
	private bool m_shouldCalculate = true;
	#endregion MY_VARS

	#region DATA_ACCESSORS
	/// <summary>
	/// Receives the three segment fills (0..1), whether a rise should be drawn gradually, and
	/// whether the change is a spend.
	/// </summary>
	public MyDelegates.DelegateVoidPentaParam<float, float, float, bool, bool> SendSP { get; set; }

	/// <summary>
	/// False freezes the gauge (the tutorial turns it off).
	/// </summary>
	public bool ShouldCalculate
	{
		get { return m_shouldCalculate; }
		set { m_shouldCalculate = value; }
	}
	#endregion DATA_ACCESSORS

	#region UNITY_METHODS
	void Update()
	{
		// The event manager is built once the engine is up; the special-move events are followed
		// from then on.
		if (null == m_controller)
		{
			m_controller = GetComponent<CharacterController>();
		}
		if (null != m_controller && null != m_controller.MyControlScript && m_registeredEvtMgr != m_controller.MyControlScript.InGameEvtMgr)
		{
			RegisterSpecialMoves(false);
			m_registeredEvtMgr = m_controller.MyControlScript.InGameEvtMgr;
			RegisterSpecialMoves(true);
		}
	}

	void OnDestroy()
	{
		RegisterSpecialMoves(false);
		m_registeredEvtMgr = null;
	}
	#endregion UNITY_METHODS

	#region PUBLIC_METHODS
	/// <summary>
	/// This fighter's attack landed (called by the victim's HealthManager). Specials and rip-offs
	/// fill nothing.
	/// </summary>
	public void OnHitDealt(eAnimationMovesState a_attackState, bool a_isBlocked)
	{
		if (IsSpecialOrRipOff(a_attackState))
		{
			return;
		}
		AddSP(m_fillOnHitDealt * (a_isBlocked ? m_blockedFillFactor : 1.0f), true, false);
	}

	/// <summary>
	/// This fighter was hit (called by its HealthManager).
	/// </summary>
	public void OnHitTaken(eAnimationMovesState a_attackState, bool a_isBlocked)
	{
		if (IsSpecialOrRipOff(a_attackState))
		{
			return;
		}
		AddSP(m_fillOnHitTaken * (a_isBlocked ? m_blockedFillFactor : 1.0f), true, false);
	}

	/// <summary>
	/// Fills the gauge by a percentage of the whole gauge (a negative value drains it).
	/// </summary>
	public void AddSPPercent(float a_percent)
	{
		AddSP(m_segmentCount * a_percent / 100.0f, true, a_percent < 0.0f);
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	private void AddSP(float a_value, bool a_isGradual, bool a_isSpent)
	{
		if (!m_shouldCalculate)
		{
			return;
		}
		m_currentSP = Mathf.Clamp(m_currentSP + a_value, 0.0f, m_segmentCount);
		SendGauge(a_isGradual, a_isSpent);
	}

	/// <summary>
	/// Segment n is full once the gauge holds n segments; a full segment reads exactly 1.
	/// </summary>
	private float GetSegmentFill(int a_segment)
	{
		return Mathf.Clamp01(m_currentSP - a_segment);
	}

	private void SendGauge(bool a_isGradual, bool a_isSpent)
	{
		float sp1 = GetSegmentFill(0);
		float sp2 = GetSegmentFill(1);
		float sp3 = GetSegmentFill(2);

		if (null != SendSP)
		{
			SendSP(sp1, sp2, sp3, a_isGradual, a_isSpent);
		}
		if (null != m_registeredEvtMgr)
		{
			m_registeredEvtMgr.MonitorMySPGaugeFilling(sp1, sp2, sp3);
		}
	}

	private void RegisterSpecialMoves(bool a_register)
	{
		if (null == m_registeredEvtMgr)
		{
			return;
		}
		if (a_register)
		{
			m_registeredEvtMgr.m_ExecuteSpecialMove1_NoWeapon += OnSpecialMove1;
			m_registeredEvtMgr.m_ExecuteSpecialMove1_Weapon += OnSpecialMove1;
			m_registeredEvtMgr.m_ExecuteSpecialMove2_NoWeapon += OnSpecialMove2;
			m_registeredEvtMgr.m_ExecuteSpecialMove2_Weapon += OnSpecialMove2;
			m_registeredEvtMgr.m_ExecuteSpecialMove3_NoWeapon += OnSpecialMove3;
			m_registeredEvtMgr.m_ExecuteSpecialMove3_Weapon += OnSpecialMove3;
		}
		else
		{
			m_registeredEvtMgr.m_ExecuteSpecialMove1_NoWeapon -= OnSpecialMove1;
			m_registeredEvtMgr.m_ExecuteSpecialMove1_Weapon -= OnSpecialMove1;
			m_registeredEvtMgr.m_ExecuteSpecialMove2_NoWeapon -= OnSpecialMove2;
			m_registeredEvtMgr.m_ExecuteSpecialMove2_Weapon -= OnSpecialMove2;
			m_registeredEvtMgr.m_ExecuteSpecialMove3_NoWeapon -= OnSpecialMove3;
			m_registeredEvtMgr.m_ExecuteSpecialMove3_Weapon -= OnSpecialMove3;
		}
	}

	private void OnSpecialMove1()
	{
		AddSP(-1.0f, false, true);
	}

	private void OnSpecialMove2()
	{
		AddSP(-2.0f, false, true);
	}

	private void OnSpecialMove3()
	{
		AddSP(-3.0f, false, true);
	}

	private bool IsSpecialOrRipOff(eAnimationMovesState a_state)
	{
		return (a_state >= eAnimationMovesState.sp1_noweapon && a_state <= eAnimationMovesState.ripoff_weapon_reaction);
	}
	#endregion PRIVATE_METHODS
}
